/*
 * Emits rhythm rings from a fixed pool of sprite objects whenever the sound visualizer level
 * spikes above a running threshold. Start builds the pool under m_Parent. Update samples
 * SoundMgr's level on an unscaled timer, keeping a capped running average and the highest level
 * seen. Emit reuses the next pool slot round-robin and tweens it from zero scale to m_ReachSize
 * while rotating. RcvChangeMusic resets the average, and ChangeSprite picks a new sprite and spin
 * for the whole pool and hands the sprite to EffectMgr.
 */
using UnityEngine;
using DG.Tweening;

public class RythmParticle : MonoBehaviour
{
    /// <summary>
    /// 到達するまでの時間
    /// </summary>
    [SerializeField]
    float m_ReachTime;
    /// <summary>
    /// 到達した時にどのくらい大きくなるか
    /// </summary>
    [SerializeField]
    float m_ReachSize;
    [SerializeField]
    Vector3 m_RotateVect = Vector3.zero;
    /// <summary>
    /// いくつプールするか
    /// </summary>
    [SerializeField]
    int m_PoolNum = 20;
    /// <summary>
    /// Next pool slot to use. It wraps to 0 after m_PoolNum, so a ring still growing is cut short
    /// once more than m_PoolNum rings are live.
    /// </summary>
    int m_PoolCount = 0;

    /// <summary>
    /// 親
    /// </summary>
    [SerializeField]
    Transform m_Parent;
    /// <summary>
    /// 発生位置のトランス
    /// </summary>
    Transform m_ThisTransf;
    /// <summary>
    /// プレハブ
    /// </summary>
    [SerializeField]
    GameObject m_Prefab;

    /// <summary>
    /// 発生させるマルチカラー
    /// </summary>
    public Color[] m_MultiColor;

    /// <summary>
    /// 発生させる画像
    /// </summary>
    [SerializeField]
    Sprite[] m_SpriteArray;

    /// <summary>
    /// プールしている画像
    /// </summary>
    SpriteRenderer[] m_PoolSpriteArray;
    /// <summary>
    /// プールしているトラン群
    /// </summary>
    Transform[] m_PoolTransfArray;

    /// <summary>
    /// 平均値
    /// </summary>
    [SerializeField]
    float m_AvgKick;
    /// <summary>
    /// m_KickCount weights the average and is capped at 30. m_HighestKick is the peak seen since
    /// the average last restarted.
    /// </summary>
    int m_KickCount;
    float m_HighestKick;

    /// <summary>
    /// リズムを刻めるかどうか
    /// BGM換える時にOff になる
    /// </summary>
    public bool m_CanEmit = false;

    /// <summary>
    /// ビジュアルを設定する.
    /// 0.2秒置きにリズムを刻むことが出来る
    /// </summary>
    [SerializeField]
    float m_TimeSetVisualize = 0.2f;

    /// <summary>
    /// Unscaled seconds since the last emit. It is reset only when an emit happens, so once the
    /// interval has passed, sampling runs every frame until one fires.
    /// </summary>
    float m_VisuTimer = 0;

    #region Unity engineイベント群
    // Use this for initialization
    void Start ()
    {
        m_ThisTransf = this.transform;

        //色々プールさせる
        m_PoolSpriteArray = new SpriteRenderer[m_PoolNum];
        m_PoolTransfArray = new Transform[m_PoolNum];

        for (int i = 0; i < m_PoolNum; i++)
        {
            var go = GameObject.Instantiate(m_Prefab, m_Parent, false);

            m_PoolSpriteArray[i] = go.GetComponent<SpriteRenderer>();
            m_PoolTransfArray[i] = m_PoolSpriteArray[i].transform;

            m_PoolTransfArray[i].localPosition = Vector2.zero;

            // Sorting orders from -3000 upward put later slots in front of earlier ones, all
            // behind sprites at order 0 on the same layer.
            m_PoolSpriteArray[i].sortingOrder = -3000 + i;
            m_PoolSpriteArray[i].enabled = false;
        }

    }

    #endregion

    public void RcvChangeMusic()
    {
        // With the average at 0, the next sample restarts both the average and the peak.
        m_AvgKick = 0;
        m_KickCount = 0;
    }
    // Update is called once per frame
    void Update ()
    {
        if (!m_CanEmit)
        {
            //発生できない設定なら何もしない
            return;
        }

        // Unscaled time keeps the rhythm going while Time.timeScale is slowed or zero.
        m_VisuTimer += Time.unscaledDeltaTime;

        if (m_VisuTimer > m_TimeSetVisualize)
        {
            m_KickCount++;

            // The count is raised before averaging. With an average of 0.4 and a count of 3, a new
            // 0.8 gives (0.4*3+0.8)/4 = 0.5. The cap of 30 keeps each new sample at a weight of at
            // least 1/31.
            if(m_KickCount > 30) { m_KickCount = 30;}

            var visiu_size = SoundMgr.I.VisiualizeSize;

            // A zero or negative average means there is no history, so this sample seeds both the
            // average and the peak.
            if (m_AvgKick <= 0)
            {
                m_AvgKick = visiu_size;
                m_HighestKick = visiu_size;
            }
            else
            {
                if (visiu_size > m_HighestKick)
                {
                    m_HighestKick = visiu_size;
                }

                //平均値計算
                m_AvgKick = (m_AvgKick * m_KickCount + visiu_size) / (m_KickCount + 1);

            }

            //最高値と平均値から基準値を決める
            var standard_size = (m_HighestKick + m_AvgKick * 3) / 4;

            // The threshold leans toward the average: peak 1.0 and average 0.2 give (1.0+0.6)/4 =
            // 0.4.
            if (SoundMgr.I.VisiualizeSize > standard_size)
            {
                m_VisuTimer = 0;
                Emit();
            }
        }

    }

    /// <summary>
    /// エフェクトを発生させる
    /// </summary>
    void Emit()
    {
        //プールからなんか使う
        int count_no = m_PoolCount;

        //tweenがついていたら止める
        m_PoolTransfArray[count_no].DOComplete();

        //発生させる時に大きさ決める
        m_PoolTransfArray[count_no].localScale = Vector3.zero;

        //発生位置決める
        m_PoolTransfArray[count_no].position = m_ThisTransf.position;

        //地面の色とランダムなマルチカラーを混ぜて色変える
        m_PoolSpriteArray[count_no].color = Color.Lerp(StageMgr.I.GroundColor, m_MultiColor[Random.Range(0, m_MultiColor.Length)], 0.5f);

        // The slot is enabled after the DOComplete above. That DOComplete finishes any tween left
        // from the slot's previous use, and its completion callback hides the sprite first.
        m_PoolSpriteArray[count_no].enabled = true;

        m_PoolTransfArray[count_no].localRotation = Quaternion.Euler(Vector3.zero);

        // SetUpdate(true) runs these tweens on unscaled time, the same clock as the sampler.
        m_PoolTransfArray[count_no].DORotate(m_RotateVect, m_ReachTime, RotateMode.FastBeyond360).SetUpdate(true).SetEase(Ease.Linear);

        // count_no is captured per emit, so the completion callback hides the slot this emit used.
        m_PoolTransfArray[count_no].DOScale(m_ReachSize, m_ReachTime).SetUpdate(true).SetEase(Ease.Linear).OnComplete(() =>
        {
            m_PoolSpriteArray[count_no].enabled = false;

        });

        m_PoolCount++;

        if (m_PoolCount >= m_PoolNum) 
        {
            m_PoolCount = 0;
        }
    }


    public void ChangeSprite()
    {
        var sp_no = Random.Range(0, m_SpriteArray.Length);

        // Spin choice: none, or 22.5 degrees times 1 to 4 in either direction over m_ReachTime.
        // The int overload of Random.Range excludes its upper bound, so the multiplier 3 gives
        // 67.5 degrees.
        switch (Random.Range(0, 3))
        {
            case 0:
                m_RotateVect = Vector3.zero;
                break;

            case 1:
                m_RotateVect = new Vector3(0,0,22.5f);
                 m_RotateVect *= Random.Range(1, 5);
                break;

            case 2:
                m_RotateVect = new Vector3(0, 0, -22.5f);
                m_RotateVect *=  Random.Range(1, 5);
                break;
        }

        // Every slot is hidden and given the new sprite, so rings in flight vanish at once.
        for (int i = 0; i < m_PoolNum; i++)
        {
            m_PoolSpriteArray[i].enabled = false;
            m_PoolSpriteArray[i].sprite = m_SpriteArray[sp_no];
        }

        // The same sprite is passed to EffectMgr for the enemy death circle.
        EffectMgr.I.ChangeDeathEnemyCircleSprite(m_SpriteArray[sp_no]);
    }

}
