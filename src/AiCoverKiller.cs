/*
 * Steers an enemy each frame to face the enemy target with its local up axis and moves it along
 * that axis. A child transform pulses in size with the sound visualization. Facing is updated
 * before the m_CanMove check, so a stopped enemy still turns toward the target.
 */
using UnityEngine;

public class AiCoverKiller : MonoBehaviour 
{
    [SerializeField] private Transform m_MyTransf;
    [SerializeField] private Transform m_RythmTransf;
    [SerializeField] private float m_BaseRythmSize = 1f;
    [SerializeField] private float m_MoveSpeed = 5f;
    EnemyCommonParam m_Param;

	void Update () 
    {
        SetTargetPos();
        if(m_Param == null)
        {
            m_Param = GetComponent<EnemyCommonParam>();
        }
        if(m_Param)
        {
            if(!m_Param.m_CanMove)
            {
                return;
            }
        }

        float size = 1f;
        // Scale rises with the sound level and is capped at 1.3: a level of 0.1 gives 1.15, and
        // any level of 0.2 or more gives 1.3.
        size = 1f + SoundMgr.I.VisiualizeSize * 1.5f;
        if(size > 1.3f)
        {
            size = 1.3f;
        }
        m_RythmTransf.localScale = Vector3.one * size * m_BaseRythmSize;

        // Forward is the local +Y axis, matching the -90 offset in SetTargetPos.
        Vector3 moveVec = m_MyTransf.rotation * new Vector3(0, m_MoveSpeed, 0);

        m_MyTransf.position += (moveVec * SelnobexTime.GetWorldSpeed());      
	}

    void SetTargetPos()
    {
        Vector2 moveVec = MainManager.I.EnemyTargetTransf.position - m_MyTransf.position;

        // -180(180)~180度の角度を求める
        float angle = Mathf.Atan2(moveVec.y, moveVec.x) * Mathf.Rad2Deg - 90;

        m_MyTransf.localRotation = Quaternion.AngleAxis(angle, Vector3.forward);   
    }
}
