/*
 * Drives a pooled homing missile: it flies along its local up axis until RcvGetTarget hands it a
 * target, then turns toward that target by at most a fixed step per frame. While it lacks a live
 * target, SerchTarget regrows a sensor collider from scale 0 to 5 every half second. The first
 * trigger contact stops the missile, hides the sprite, plays the blast and enables the attack
 * collider for one second. MissileEnd then deactivates the object, and OnEnable restores the flags
 * and colliders for the next use.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using System.Collections.Generic;


public class BulletMissile : MonoBehaviour
{
    // 索敵用のCollider
    [SerializeField] private Collider2D m_TargetSensorColl = default;
    // 索敵用のTransform
    [SerializeField] private Transform m_TargetSensorTransf = default;
    // ミサイルの見た目
    [SerializeField] private GameObject m_SpriteObj = default;
    // 弾コリジョン
    [SerializeField] private Collider2D m_TriggerColl = default;
    // 爆発エフェクト
    [SerializeField] private ParticleSystem m_BombEffect = default;
    // 攻撃判定
    [SerializeField] private Collider2D m_AttackColl = default;
    // 追尾してくる矢印の軌跡
    [SerializeField] private TrailRenderer m_Trail = default;

    // 追いかけるターゲット
    private Transform m_TargetTransf = default;
    // ロケットのRigidbody
    private Rigidbody2D m_Rigid = default;
    // 自機の transform
    private Transform m_Transf = default;
    // 自機の移動スピード
    private float m_MoveSpeed = default;
    // 最大の回転角度（数値が大きいほど細かく追尾してくることになる）
    private float m_RoteSpeed = 150f;
    // 基準値(とりあえず150でやってたので)
    private float m_BaseRoteSpeed = 150f;
    // 爆発しちゃったかどうか(ターゲットのコリジョンに当たった直後の移動無効用)
    private bool m_ActivatedBomb = false;


    private void OnEnable()
    {
        // ターゲットを見つけた情報をクリア
        m_TargetTransf = null;
        // 赤矢印エフェクトを一旦消す
        m_Trail.time = 0;
        // OnTriggerEnter2D and MissileEnd switch the trail off, so it is turned back on here. The
        // zero time set above lets old points expire, so no streak is drawn from the previous
        // position.
        m_Trail.enabled = true;
        
        // 常にターゲットかどうかを検索する
        StartCoroutine(SerchTarget());
        // 爆発で消した見た目を戻す
        m_SpriteObj.SetActive(true);
        // コリジョンは有効化
        m_TriggerColl.enabled = true;
        // 攻撃判定は無効化
        m_AttackColl.enabled = false;
        // エフェクトは非表示化
        m_BombEffect.Stop();
        // 爆発フラグをなくす
        m_ActivatedBomb = false;

        // 少し待ってから赤矢印エフェクトの時間を戻す
        DOVirtual.DelayedCall(0.1f, () =>
        {
            m_Trail.time = 1;
        });
    }


    // ターゲットを検知するまで検索するで
    private IEnumerator SerchTarget()
    {
        // Deactivating the object stops this coroutine, so each OnEnable runs one fresh loop.
        while (true)
        {
            bool _serch = true;

            // ターゲットを既に持っているのなら
            if (m_TargetTransf != null)
            {
                // ターゲットはまだ生きておるかの？
                if (m_TargetTransf.gameObject.activeInHierarchy)
                {
                    _serch = false;
                }
                // 既に機能していないのならターゲットクリア
                else
                {
                    // Dropping a deactivated target also makes Update fall back to straight
                    // flight.
                    m_TargetTransf = null;
                }
            }


            // ターゲットを捜し求めるのぢゃ
            if (_serch)
            {
                // 一度センサーのコリジョンを切ってリセットするのぢゃ
                m_TargetSensorColl.enabled = false;
                // Transf情報初期化
                m_TargetSensorTransf.localScale = Vector3.zero;
                // 拡大しながらめぐりめぐるのぢゃー
                m_TargetSensorColl.enabled = true;
                // 拡大サイズ
                m_TargetSensorTransf.DOScale(5f, 0.4f);
            }

            // The 0.5s wait is longer than the 0.4s scale tween, so each sweep reaches full size
            // before the next one resets it.
            yield return new WaitForSeconds(0.5f);
        }
    }


    /// <summary>
    /// Start runs only once per object, so these values stay for later re-enables; for example a
    /// ratio of 1.2 gives m_RoteSpeed 150 × 1.2 = 180.
    /// </summary>
    void Start()
    {
        // 弾速を渡しておくのぢゃ
        m_MoveSpeed = MainManager.I.GetWeaponsBulletMoveSpeed(WEAPON_TYPE.Missile);
        // ボディを基点にするでの
        m_Rigid = GetComponent<Rigidbody2D>();
        // 自身のTransformを知っておくのぢゃ
        m_Transf = transform;
        // 回転速度の倍率
        float _ratio = MainManager.I.GetValue02(WEAPON_TYPE.Missile);
        // 倍率を回転速度に反映
        m_RoteSpeed = m_BaseRoteSpeed * _ratio;
    }


    /// <summary>
    /// Without a target the velocity is the local up axis scaled by m_MoveSpeed: a 90° z rotation
    /// turns (0, speed, 0) into (-speed, 0, 0).
    /// </summary>
    private void Update()
    {
        // 爆発したかどうかでは
        if (m_ActivatedBomb)
        {
            return;
        }

        // ターゲットを持っているかどうか
        if (m_TargetTransf != null)
        {
            // ターゲットに近づいていくぞー
            RotateHead();
        }
        // 持っていなければ上に進むだけの弾になる
        else
        {
            // 方向
            Vector3 _dir = m_Transf.rotation * new Vector3(0, m_MoveSpeed, 0);
            // 進む
            m_Rigid.velocity = _dir;
        }
    }


    // 現在の移動方向の角度
    private float Direction
    {
        get
        {
            // Returns degrees from -180 to 180, with 0 along +x; a zero velocity gives 0.
            return Mathf.Atan2(m_Rigid.velocity.y, m_Rigid.velocity.x) * Mathf.Rad2Deg;
        }
    }


    // ターゲットを追いかける用の関数
    private void RotateHead()
    {
        // 現在の移動方向を調整
        m_Transf.localRotation = Quaternion.Euler(new Vector3(0, 0, Direction - 90));
        // 目標まで飛んでいくぞ〜
        // 目標まで方向導きでの
        // 目標までの距離
        var pos = m_TargetTransf.position - m_Transf.position;
        // 目標角度割り出しでの
        var targetAngle = Mathf.Atan2(pos.y, pos.x) * Mathf.Rad2Deg;
        // 差分じゃな
        var deltaAngle = Mathf.DeltaAngle(Direction, targetAngle);
        // 方向格納でのう
        float _direction = Direction;
        // 計算したが足りぬ部分が出てきたらそれを足さねばの
        float _speed = m_RoteSpeed * SelnobexTime.GetWorldSpeed();

        // DeltaAngle is the signed shortest turn. Within one step the heading is kept; otherwise
        // it moves one step toward the target, so heading 0, target 90 and a step of 3 give 3. The
        // sprite uses Direction - 90 so that its up axis follows the velocity.
        if (Mathf.Abs(deltaAngle) < _speed)
        {
        }
        else
        {
            // 取得した方の向き角度が + で大きい場合
            if (deltaAngle > 0)
            {
                _direction += _speed;
            }
            // 取得した方の向き角度が - で小さい場合
            else
            {
                _direction -= _speed;
            }
        }

        // 移動方向調整な
        SetVelocity(_direction, m_MoveSpeed);
    }




    // 向きと速さから移動速度を設定
    void SetVelocity(float direction, float speed)
    {
        // A heading of 90 and a speed of 5 give (0, 5).
        float d_cos = Mathf.Cos(Mathf.Deg2Rad * direction) * speed;
        float d_sin = Mathf.Sin(Mathf.Deg2Rad * direction) * speed;
        m_Rigid.velocity = new Vector2(d_cos, d_sin);
    }


    // TargetSensor側からの受信
    public void RcvGetTarget(Transform _targetTransf)
    {
        // 爆発したかどうか
        if (m_ActivatedBomb)
        {
            return;
        }

        m_TargetTransf = _targetTransf;
        // Disabling and shrinking the sensor stops further reports. SerchTarget skips its sweeps
        // while this target is active and restarts them once it is deactivated.
        m_TargetSensorColl.enabled = false;

        // 拡大のを止めるのぢゃ
        m_TargetSensorTransf.DOKill();
        // 小さくしておく
        m_TargetSensorTransf.localScale = Vector3.zero;
    }


    /// <summary>
    /// Setting the flag first makes Update, RcvGetTarget and later contacts return early, so only
    /// the first contact explodes.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D _coll)
    {
        // 爆発したかどうか
        if (m_ActivatedBomb)
        {
            return;
        }

        // 色を消してな
        m_Trail.enabled = false;
        m_ActivatedBomb = true;

        // 移動やめるぞーい
        m_Rigid.velocity = Vector2.zero;

        // 索敵用コリジョンは効かせないの
        m_TargetSensorColl.enabled = false;
        // 拡大のを止めるのぢゃ
        m_TargetSensorTransf.DOKill();

        // 弾コリジョンはもう必要ないからの
        m_TriggerColl.enabled = false;
        // 見た目は全く無いがの
        m_SpriteObj.SetActive(false);
        // 爆発エフェクト再生ぅ～
        m_BombEffect.Play();
        // 攻撃判定は有効化な
        m_AttackColl.enabled = true;

        // 指定の時間経ったらミサイル終了
        DOVirtual.DelayedCall(1f, () =>
        {
            // SetUpdate(false) makes the one-second delay follow Time.timeScale.
            MissileEnd();
        }).SetUpdate(false);
    }


    // オブジェクト情報消すやつ
    private void MissileEnd()
    {
        m_Trail.enabled = false;
        m_Rigid.velocity = Vector2.zero;
        // OnEnable resets the trail, colliders, sprite and flag when the object is enabled again.
        gameObject.SetActive(false);
    }
}
