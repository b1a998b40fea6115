/*
 * Gates the Voyage mode in the same way as the Terra gate, with a threshold of 10 survived planets
 * on either record. Entering the trigger sets StarFighter difficulty and Voyage mode, then departs
 * through DockFlow.
 */
using UnityEngine;
using UnityEngine.UI;

public class DockObjVoyage : MonoBehaviour
{
    [SerializeField] private TextMesh m_LockTextObj        = null;
    [SerializeField] private TextMesh m_UnlockTextObj       = null;
    [SerializeField] private Collider2D m_TriggerColl       = null;

    private void Start()
    {
        if (GameArchive.I.RegionIsJapan()) {
            m_LockTextObj.text = "Unlock: 10の惑星で生き残る";
        } else {
            m_LockTextObj.text = "Unlock: Survive 10 Planets";
        }

        if (LocalDataMgr.I.m_RankingData.NewSurvivePlanet >= 10 || LocalDataMgr.I.m_RankingData.SurvivePlanet >= 10) {
            m_UnlockTextObj.gameObject.SetActive(true);
            m_LockTextObj.gameObject.SetActive(false);
            m_TriggerColl.enabled       = true;
        } else {
            m_LockTextObj.gameObject.SetActive(true);
            m_UnlockTextObj.gameObject.SetActive(false);
            m_TriggerColl.enabled       = false;
        }
    }

    private void OnTriggerEnter2D(Collider2D _coll)
    {
        GameArchive.I.SetDifficulty(DIFFICULTY.StarFighter);
        GameArchive.I.SetMode(MODE.Voyage);
        DockFlow.I.RcvGoOut();
    }


}
