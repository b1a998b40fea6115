/*
 * Handles an enemy's spawn, hit points and removal for a pooled object. Awake scales the base max
 * HP by difficulty once. Every OnEnable sets HP and starts a zero-to-full scale-in; only after it
 * finishes does the enemy move, turn its colliders on and fire m_StartAct. Update forwards each
 * moving enemy to MainManager.I.CheckTriggerEnter while the game runs. Damage subtracts HP, and at
 * zero or below it reports the kill and deactivates the object for reuse.
 */
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;


// 敵キャラ全体の移動やダメージ処理をするやつだぞ
public class EnemyCommonParam : MonoBehaviour
{
    // 敵No 指定用
    public EnemyNo MyEnmeyNo = default;

    // 持たせてあげとくの全身のコリジョン
    [SerializeField] private Collider2D[] m_Colls = default;
    // 体力
    public int m_Hp = 100;
    // 最大Hp   フェーズ移行する前の部分の0を固定で設定しておくとよい
    public int m_MaxHp = 100;
    // 当たり判定の半径
    public float m_Hankei = default;

    //　移動許可
    public bool m_CanMove;
    // 自身のtfが入るやつだぞ
    public Transform m_ThisTransf;

    // 生成して0からやるときに呼ばれる用のUnityEvent
    [SerializeField] private UnityEvent m_StartAct = default;



    void Awake()
    {
        // This runs once per instance, so pooled re-enables do not compound it. The cast
        // truncates: 15 × 0.9 = 13.5 becomes 13, and 100 becomes 90 or 110.
        if (GameArchive.I.CurrentDifficulty == DIFFICULTY.SpaceTrucker)
        {
            // 基準より体力10%減らす
            m_MaxHp = (int)(m_MaxHp * 0.9f);
        }
        else if (GameArchive.I.CurrentDifficulty == DIFFICULTY.GaracticAce)
        {
            // 基準より体力10%増やす
            m_MaxHp = (int)(m_MaxHp * 1.1f);
        }
    }


    // プーリングで呼び出しされるGameObjectぢゃ
    void OnEnable()
    {
        Init();
    }


    /// <summary>
    /// HP is reset on every enable to max HP times StageMgr.I.EnemyHpRate, truncated. A boss
    /// instead gets exactly max HP in Terra mode, or otherwise adds 250 per equipped weapon; for
    /// example max 1000, rate 1 and 3 weapons give 1750.
    /// </summary>
    void Init()
    {
        // 登録されていなければ自分のtransformを入れる
        if (m_ThisTransf == null)
        {
            m_ThisTransf = transform;
        }

        // 移動を防ぐ
        m_CanMove = false;
        // 当たり判定も防ぐ
        SetColl(false);
        // 体力を指定値まで回復する
        m_Hp = (int)(m_MaxHp * StageMgr.I.EnemyHpRate);

        // 先に体力を入れ込んでおく
        // ボスなら特別体力をもらう
        if (CommonDefine.IsBoss(MyEnmeyNo))
        {
            // テラ奪還モードか
            if (GameArchive.I.IsModeTowardsTerra)
            {
                // 最大値で配置する
                m_Hp = m_MaxHp;
            }
            else
            {
                // 現在装備しているアイテム数に応じて体力を増やす
                m_Hp += MainManager.I.EquipedWeaponNum * 250;
            }
        }

        // 大きさ0から拡大して出現するモーション
        m_ThisTransf.localScale = Vector3.zero;
        // Colliders stay off and movement stays blocked until the scale tween ends, so the enemy
        // cannot be hit or move while it is appearing.
        m_ThisTransf.DOScale(1f, MainManager.I.m_SpawnEnemyDirectTime).
            SetEase(Ease.InSine).
            // 拡大が終わったら復帰する
            OnComplete(() =>
            {
                // この段階で次のフレームから移動OK
                m_CanMove = true;
                // 拡大が終わったので当たり判定も復帰させる
                SetColl(true);

                // 登録されたのあれば反映する UnityEventのため null判定はなし
                // アクティブ状態のときだけ呼ぶ
                // 拡大の途中で非アクティブになった敵では呼ばれないので注意じゃぞ
                if (m_StartAct != null &&
                    gameObject.activeSelf)
                {
                    m_StartAct.Invoke();
                }
            });
    }


    void Update()
    {
        // ゲーム中以外は時を止める
        if (!MainFlow.I.IsGaming)
        {
            return;
        }
        // 非表示状態
        if (!m_ThisTransf)
        {
            return;
        }
        // 移動禁止状態
        if (!m_CanMove)
        {
            return;
        }

        // 全身のトリガーエンター当たり判定をチェックするぞ MainManager側で伝達する処理を作っておくので問題ないがのう
        MainManager.I.CheckTriggerEnter(this);
    }


    // 設定されているColliderの状態を調整
    // _act => true でON
    void SetColl(bool _act)
    {
        // 分かりきっている配列だぞ
        for (int i = 0; i < m_Colls.Length; i++)
        {
            m_Colls[i].enabled = _act;
        }
    }


    // 削除
    void DeleteObj()
    {
        // コリジョン解除
        SetColl(false);
        // アクティブを外す
        // 破棄ではない プールして使い回すからの
        gameObject.SetActive(false);
    }


    // ダメージ処理を行うよ (プレイヤーが弾を当てればこの関数が呼ばれ反映される仕組み)
    public bool Damage(int _value)
    {
        // 体力を削る
        m_Hp -= _value;

        // 死んでいるかどうか
        if (m_Hp <= 0)
        {
            // 倒したことをMainManagerに伝える
            MainManager.I.RcvKillEnemy(MyEnmeyNo, transform.position);
            

            // キャラ別の死亡時処理
            // 海賊なら
            if (MyEnmeyNo == EnemyNo.Pirate)
            {
                // 各きゃらAI個別による死亡時の処理を呼び掛けるで
                AiPirate _pirate = GetComponent<AiPirate>();
                // Pirate objects must carry AiPirate, since the GetComponent result is used
                // without a null check.
                _pirate.Death();
            }

            // 削除処理
            DeleteObj();

            // True tells the caller the hit was fatal; a _value below zero raises HP instead.
            return true;
        }

        return false;
    }
}
