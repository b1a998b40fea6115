/*
 * Keeps pools of effect objects and plays them by enum index. Start builds 20 sprite circles under
 * the first parent, and for every EffectData entry it builds m_CanPoolNum inactive copies of that
 * entry's prefab. PlayEffect and DeathEnemyCircle then hand out pool slots in a ring, restarting
 * at 0 after the last slot, so the oldest object is reused. PlayEffectEnemyDeath combines two
 * circles with a pooled death effect, using larger circles and the boss effect for bosses and
 * Pirate. Calls need Start to have run, and the enum value must be a valid index into
 * m_EffectDataArray.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;


// エフェクトの種類
[System.Serializable]
public struct EffectData
{
    // 名前
    public MAIN_EFFECT m_EffectType;
    // 親
    public EffectMgr.EffectParent m_Parent;
    // 実体
    public GameObject m_EffectPrefab;
    // 効果音
    public SeType m_EffectSe;

    // プールしておくオブジェクト
    public List<GameObject> m_PoolObjs;

    // 色変えるエフェクト用の処理
    public bool m_ChangeColor;
    // エフェクトのプール数
    public int m_CanPoolNum;
    // プールのカウント
    public int m_Count;

    // 使う分だけ作ってみる
    public EffectData
        (
        MAIN_EFFECT _type,
        EffectMgr.EffectParent _parent,
        GameObject _prefab,
        SeType _seType,
        bool _changeColor,
        int _poolNum
        )
    {
        // 種類を格納
        m_EffectType = _type;
        // セットする親を明示する
        m_Parent = _parent;
        // エフェクトのPrefabを格納
        m_EffectPrefab = _prefab;
        // 効果音を格納
        m_EffectSe = _seType;
        // プール可能数にセット
        m_CanPoolNum = _poolNum;
        // 色変えるやつに登録するかどうか
        m_ChangeColor = _changeColor;
        // The struct is stored by value in m_EffectDataArray, so Start and PlayEffect change pools
        // and counters through the array element, not a copy.
        m_PoolObjs = new List<GameObject>();
        m_Count = 0;
    }
}
[System.Serializable]
public class EnemyEffectColor
{
    // 色付けたい敵の名前
    public EnemyNo m_EnemyNo = default;
    // 色決める
    public Color m_Color = default;
}


public class EffectMgr : MonoBehaviour
{
    // シングルずん
    public static EffectMgr I { get; private set; }

    // 設定項目
    [SerializeField] private EffectData[] m_EffectDataArray = default;
    /// <summary>
    /// Indexed by EffectParent, where Free is 0 and PlayerBody is 1; index 0 also holds the death
    /// circles.
    /// </summary>
    [SerializeField] private Transform[] m_EffectParents = default;

    // きゃら死んだときによく色付けて見えるサークルやで
    [SerializeField] private EnemyEffectColor[] m_EnemyDeathColorArray = default;
    // きゃら死んだときによく色付けて見えるサークル2
    [SerializeField] private EnemyEffectColor[] m_EnemyDeathColor2Array = default;

    // プールしているサークルのSR
    private SpriteRenderer[] m_DeathCirclePool = default;
    // Transfの保存先
    private Transform[] m_DeathCircleTransfPool = default;

    // デフォルトのプレハブ
    [SerializeField] private GameObject m_Prefab = default;

    // プールカウント数
    private int m_DeathCirclePoolCount;


    void Awake()
    {
        if (I != null)
        {
            // Destroy(this) removes only this duplicate component and leaves its GameObject; the
            // first instance stays as I.
            Destroy(this);
            return;
        }
        I = this;
    }


    /// <summary>
    /// Slots are created inactive so nothing shows before PlayEffect or DeathEnemyCircle picks
    /// them. An entry with m_CanPoolNum 0 gets an empty list, so PlayEffect needs at least one slot
    /// for any entry that has a prefab.
    /// </summary>
    void Start()
    {
        // プールスペース作成  サイズ20
        m_DeathCirclePool = new SpriteRenderer[20];
        // プールトランスフォーム
        m_DeathCircleTransfPool = new Transform[20];
        // サークルのプール生成用
        for (int i = 0; i < 20; i++)
        {
            // プール作製＋保管(サークルエフェクトを先に作成しておく)
            m_DeathCirclePool[i] = Instantiate(m_Prefab, m_EffectParents[0], false).GetComponent<SpriteRenderer>();
            // トランスフォーム登録
            m_DeathCircleTransfPool[i] = m_DeathCirclePool[i].transform;
            // 中央に生成の（念のため）
            m_DeathCircleTransfPool[i].localPosition = Vector2.zero;
            // まだ表示させないでの
            m_DeathCirclePool[i].enabled = false;
        }

        // ここからエフェクトプール PoolNum取得
        for (int j = m_EffectDataArray.Length, i = 0; i < j; i++)
        {
            // いくつプールしておくかはなw
            int _num = m_EffectDataArray[i].m_CanPoolNum;
            // 親
            Transform _effectParent = m_EffectParents[(int)m_EffectDataArray[i].m_Parent];
            // 位置
            Vector2 _pos = Vector2.zero;
            // 回転値
            Quaternion _rot = Quaternion.Euler(0, 0, 0);

            // ここでプールしてくのー
            for (int k = 0; k < _num; k++)
            {
                // プール作成
                var _eff = Instantiate(m_EffectDataArray[i].m_EffectPrefab, _pos, _rot, _effectParent);
                // プール登録
                m_EffectDataArray[i].m_PoolObjs.Add(_eff);
                // まだ再生されないように非表示で保存
                _eff.SetActive(false);
            }
        }
    }



    // エフェクト再生関数
    public void PlayEffect(MAIN_EFFECT _effect ,Vector2 _pos = default , float RotationZ = 0,Color _color = default,float _size = -1)
    {
        // キャスト化
        int _no = (int)_effect;

        // プレハブ無しの場合弾く
        if (m_EffectDataArray[_no].m_EffectPrefab == null)
        {
            // Entries without a prefab return before the pool is touched.
            return;
        }

        // プールから取得
        var effObj = m_EffectDataArray[_no].m_PoolObjs[m_EffectDataArray[_no].m_Count];

        // 一応非表示でのう
        effObj.SetActive(false);
        
        // さて1回呼ばれました
        m_EffectDataArray[_no].m_Count += 1;

        // もう使い終わった場合は一番最初に巻き戻す作業
        if (m_EffectDataArray[_no].m_Count >= m_EffectDataArray[_no].m_CanPoolNum)
        {
            // m_Count walks the pool as a ring: with 3 slots, successive calls use 0, 1, 2, 0 and
            // so on.
            m_EffectDataArray[_no].m_Count = 0;
        }

        // 回転値
        effObj.transform.rotation = Quaternion.Euler(0, 0, RotationZ);
        
        // 場所が指定されているのなら設置
        effObj.transform.position = _pos;

        // 効果音が設定されていれば再生
        if (m_EffectDataArray[_no].m_EffectSe != SeType.None)
        {
            SoundMgr.I.PlaySe(m_EffectDataArray[_no].m_EffectSe);
        }

        // サイズ指定や色変えられる機能がついているやつか？
        if (_size > 0 || m_EffectDataArray[_no].m_ChangeColor || _effect == MAIN_EFFECT.EnemyDeathCommon)
        {
            // パーティクルを持っているかどうか
            var effect = effObj.GetComponent<ParticleSystem>();
            // Objects without a ParticleSystem on their root ignore color and size.
            // EnemyDeathCommon is always recolored, even when its entry's m_ChangeColor is off.
            if (effect)
            {
                // 色変える機能をもっているまたは特殊エフェクトの場合
                if (m_EffectDataArray[_no].m_ChangeColor || _effect == MAIN_EFFECT.EnemyDeathCommon)
                {
                    // エフェクトの色変えてくぞー
                    ChangeEffectColor(effect, _color);
                }

                // エフェクトサイズの変更
                if (_size > 0)
                {
                    // ChangeEffectSize adds a random 0 to 10 to the start size, so a size of 2
                    // gives a start size from 2 to 12. The default of -1 leaves the size alone.
                    ChangeEffectSize(effect, _size);
                }
            }
        }

        // The slot was switched off above, so this activation is a fresh enable even when the
        // object was still showing from an earlier call.
        effObj.SetActive(true);
    }


    // エフェクトの色変える関数
    private void ChangeEffectColor(ParticleSystem _effect,Color _color)
    {
        // パーティクルのMainの色変更部分を取得
        ParticleSystem.MainModule main = _effect.main;
        // 色の上書き
        main.startColor = _color;
    }
    // エフェクトのサイズ変える関数
    private void ChangeEffectSize(ParticleSystem _effect, float _size)
    {
        // パーティクルのMainのサイズ変更部分を取得
        ParticleSystem.MainModule main = _effect.main;
        // サイズの上書き
        main.startSize = _size + Random.Range(0f, 10f);
    }


    // エフェクトが表示されていたら非表示にする関数
    public void DisableEffect(MAIN_EFFECT _type)
    {
        // キャスト化
        int _no = (int)_type;

        // Turns off every active slot of one type. m_Count is left as it is, so the next
        // PlayEffect continues from the same ring position.
        for (int i = m_EffectDataArray[_no].m_PoolObjs.Count, j = 0; j < i; j++)
        {
            if (m_EffectDataArray[_no].m_PoolObjs[j].activeSelf)
            {
                m_EffectDataArray[_no].m_PoolObjs[j].SetActive(false);
            }
        }
    }


    // きゃらが消えた時に色付けられたサークル，2の色付けられたサークルを表示させる為に情報取得させるやつ
    public void PlayEffectEnemyDeath(EnemyNo _enemyNo, Vector2 _pos)
    {
        // キャスト化
        int _no = (int)_enemyNo;

        // 組み込んだカラーパターン数以上の場合は範囲内に収める
        if (_no >= m_EnemyDeathColorArray.Length)
        {
            _no = Mathf.Clamp(_no, 1, m_EnemyDeathColor2Array.Length - 1);
        }


        // PlayerEnemy_Texにおける色味を取得
        var _color = StageMgr.I.EnemyColor;
        // 薄くランダムで発動するサークルの追加用
        Vector2 _rndPos = new Vector2
            (
            Random.Range(-1f, 1f),Random.Range(-1f, 1f)
            );
        

        // ここから大元となる敵のサークル設定
        // ボスなら強いサークルの色設定配置
        if (CommonDefine.IsBoss(_enemyNo) ||
            _enemyNo == EnemyNo.Pirate)
        {
            // 真ん中基準
            DeathEnemyCircle(_color, _pos, 1.5f);
            // ランダム配置のきゃら別に設定されている色濃い吹き出しを表示
            DeathEnemyCircle(_color, _pos + _rndPos, 3f);

            // ボスの場合は人型全体バージョン
            PlayEffect(MAIN_EFFECT.EnemyDeathBoss, _pos, 0f, _color);
        }
        // ここから通常の敵きゃら
        else
        {
            // 真ん中基準
            DeathEnemyCircle(_color, _pos, 0.5f);
            // ランダム配置のきゃら別に設定されている色濃い吹き出しを表示
            DeathEnemyCircle(_color, _pos + _rndPos, 1f);
            // エフェクト表示設定が有効なら再生
            if (GameArchive.I.VisibleEffect)
            {
                // Bosses and Pirate get circles of sizes 1.5 and 3 and always get the boss effect.
                // Other enemies get circles of 0.5 and 1, and the common effect only when
                // GameArchive.I.VisibleEffect is on. The second circle is offset by up to 1 unit
                // on each axis.
                PlayEffect(MAIN_EFFECT.EnemyDeathCommon, _pos, 0f, _color);
            }
        }
    }


    // １つサークル量産するやつじゃな
    public void DeathEnemyCircle(Color _color, Vector2 _pos, float _size)
    {
        // プールNo
        int _no = m_DeathCirclePoolCount;

        // すでに設置されているTweenはリセットの
        m_DeathCircleTransfPool[_no].DOComplete();

        // 表示も色も位置をずらしてるやつも全てリセットするの
        // Transf情報初期化
        m_DeathCircleTransfPool[_no].localScale = Vector3.zero;
        // DOComplete above ends any tween still running on this slot, so it cannot keep scaling
        // the slot after this reset.
        m_DeathCircleTransfPool[_no].position = _pos;
        m_DeathCirclePool[_no].color = _color;
        // The circle is shown here and hidden by the tween's OnComplete. That callback captures
        // the local _no, so it hides this slot even after m_DeathCirclePoolCount moves on.
        // SetUpdate(true) makes the 0.4s growth ignore Time.timeScale.
        m_DeathCirclePool[_no].enabled = true;

        // ここから拡大の後非表示にしちゃう〜
        // 拡大縮小期間
        float _duration = 0.4f;
        // 拡大の速度調整用
        m_DeathCircleTransfPool[_no].DOScale(_size, _duration).
            SetUpdate(true).SetEase(Ease.Linear).OnComplete(() =>
            {
                // 戻った後に余計な処理ならないように OnCompleteの最後に非表示にしちゃって次の移動でも表示されないように
                m_DeathCirclePool[_no].enabled = false;
            });


        // リスト一気に進めて使われてないリストを使えるように調整する
        m_DeathCirclePoolCount += 1;
        // リストの数より上に引かれたら最初から
        if (m_DeathCirclePoolCount >= 20)
        {
            // With 20 slots, a 21st circle reuses slot 0 and cuts short its animation if it is
            // still running.
            m_DeathCirclePoolCount = 0;
        }
    }


    /// <summary>
    /// Swaps the sprite of all 20 circles; Start must have built the pool first.
    /// </summary>
    public void ChangeDeathEnemyCircleSprite(Sprite _sp)
    {
        for (int i = m_DeathCirclePool.Length, j = 0; j < i; j++)
        {
            m_DeathCirclePool[j].sprite = _sp;
        }
    }


    public enum EffectParent
    {
        Free,
        PlayerBody
    }
}
