/*
 * Fills the record texts from saved ranking and game data. It then loops a drift from the start to
 * the end position over m_Time seconds and, on the same period, fades the texts from half to zero
 * alpha. The first child is activated once, halfway through the first cycle. Both tweens use
 * SetUpdate(true), so they run at unscaled time, independent of the time scale.
 */
using UnityEngine;
using DG;
using DG.Tweening;

public class DockScoreViewer : MonoBehaviour
{
    private Transform m_Transf = null;

    [SerializeField] private TextMesh m_SurvivalScoreText                   = null;
    [SerializeField] private TextMesh m_VoyageScoreText                     = null;
    [SerializeField] private TextMesh m_TerraScoreText                      = null;
    [SerializeField] private TextMesh m_SurvivalPlanetScoreText             = null;
    [SerializeField] private TextMesh m_RescueText                          = null;
    [SerializeField] private TextMesh m_BossText                            = null;
    [SerializeField] private TextMesh[] m_OtherText                         = null;
    [SerializeField] private GameObject[] m_Child                           = null;

    [SerializeField] private Vector3    m_StartPos                          = Vector3.zero;
    [SerializeField] private Vector3    m_EndPos                            = Vector3.zero;
    [SerializeField] private float      m_Time                              = 30f;

    float m_Alpha;
    /// <summary>
    /// Each set writes white with the new alpha to every score and extra text; the fade tween
    /// drives it through this property.
    /// </summary>
    public float TempAlpha
    {
        get { return m_Alpha; }
        set {
            m_Alpha                     = value;
            Color color                 = new Vector4(1, 1, 1, m_Alpha);
            m_SurvivalScoreText.color   = color;
            m_VoyageScoreText.color     = color;
            m_SurvivalPlanetScoreText.color   = color;
            m_RescueText.color          = color;
            m_BossText.color            = color;
            m_TerraScoreText.color      = color;

            for (int i = 0; i < m_OtherText.Length; i++) {
                m_OtherText[i].color    = color;
            }
        }
    }
   
    // ------------------------------
    private void Start()
    {
        // "{0:#,0}" prints at least one digit with group separators; for example, 1234567 becomes
        // "1,234,567", using the current culture's separator.
        string survivalScore    = string.Format("{0:#,0}", LocalDataMgr.I.m_RankingData.NewHighscore);
        string voyageScore      = string.Format("{0:#,0}", LocalDataMgr.I.m_RankingData.NewHighYoyageScore);
        string survivalPlanet   = string.Format("{0:#,0}", LocalDataMgr.I.m_RankingData.NewSurvivePlanet);
        string rescue           = string.Format("{0:#,0}", LocalDataMgr.I.m_GameData.m_RescueNum);
        string boss             = string.Format("{0:#,0}", LocalDataMgr.I.m_GameData.m_KillBossNum);

        string short_terraScore = LocalDataMgr.I.m_RankingData.NewTerraHighScoreTime.ToString();
        string long_terraScore  = LocalDataMgr.I.m_RankingData.NewTerraLongHighScoreTime.ToString();

        m_SurvivalScoreText.text    = survivalScore;
        m_VoyageScoreText.text      = voyageScore;
        m_SurvivalPlanetScoreText.text = survivalPlanet;
        m_RescueText.text           = rescue;
        m_BossText.text             = boss;
        // Produces text such as "S:12sec  L:34sec", from the short and long Terra record times.
        m_TerraScoreText.text       = "S:" + short_terraScore + "sec  L:" + long_terraScore + "sec";


        m_Transf                    = transform;
        m_Transf.localPosition      = m_StartPos;
        // The start is set as a local position, but DOMove tweens the world position. Linear
        // easing with loop count −1 restarts at the start point forever.
        m_Transf.DOMove(m_EndPos, m_Time)
            .SetEase(Ease.Linear)
            .SetUpdate(true)
            .SetLoops(-1);
        

        // Setting 0.5 first makes the tween's getter start there. InExpo keeps the alpha near 0.5
        // for most of the cycle, then drops it quickly to 0.
        TempAlpha                   = 0.5f;
        DOTween.To(() => TempAlpha, num => TempAlpha = num, 0f, m_Time)
            .SetEase(Ease.InExpo)
            .SetUpdate(true)
            .SetLoops(-1);

        if (m_Child != null)
        {
            // Fires once, not per loop, and activates only element 0.
            DOVirtual.DelayedCall(m_Time / 2, () => {
                m_Child[0].SetActive(true);
            });
        }
    }
}
