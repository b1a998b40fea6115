/*
 * On start, labels the warp with an unlock hint in the region's language. Once either ranking
 * counter of survived planets reaches 15, it shows the warp hole, enables its trigger and hides
 * the label; otherwise it does the reverse.
 */
using UnityEngine;

public class UnlockWarp : MonoBehaviour
{
    [SerializeField] TextMesh m_LockText = null;
    [SerializeField] SpriteRenderer m_WarpHoleSpriteR = null;
    [SerializeField] Collider2D m_TriggerColl = null;

    // Use this for initialization
    void Start()
    {
        if (GameArchive.I.RegionIsJapan())
        {
            m_LockText.text = "Unlock:\n15の惑星で生き残る";
        }
        else
        {
            m_LockText.text = "Unlock:\nSurvive 15 Planets";
        }

        //解除状態か
        if(LocalDataMgr.I.m_RankingData.NewSurvivePlanet >= 15 || LocalDataMgr.I.m_RankingData.SurvivePlanet >= 15)
        {
            m_WarpHoleSpriteR.enabled = true;
            m_LockText.gameObject.SetActive(false);
            m_TriggerColl.enabled = true;
        }
        else
        {
            m_WarpHoleSpriteR.enabled = false;
            m_LockText.gameObject.SetActive(true);
            m_TriggerColl.enabled = false;
        }
    }
}
