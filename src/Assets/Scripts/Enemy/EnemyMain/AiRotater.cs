/*
 * Pulses an enemy's sprite scale with the sound visualizer level while the enemy is allowed to
 * move.
 */
using UnityEngine;

public class AiRotater : MonoBehaviour
{
    [SerializeField]
    private float m_BaseRythmSize = 1.0f;
    [SerializeField]
    private float m_AddRate = 1.0f;
    [SerializeField]
    private Transform m_RythmTransf;

    private EnemyCommonParam m_Param;
    private Vector3 m_BasePos = Vector3.zero;
    private Vector3 m_axis = new Vector3(0, 0, 1);

	void Update ()
	{
        if (m_Param == null) { m_Param = this.GetComponent<EnemyCommonParam>(); }
        if (m_Param)
        {
            if (!m_Param.m_CanMove) { return; }
        }

        // The factor is capped at 1.3 with no lower bound: a level of 0.2 at rate 1 gives 1.2,
        // while 0.5 gives 1.5, clamped to 1.3.
        float size = 1 + (SoundMgr.I.VisiualizeSize * m_AddRate);
        if (size > 1.3f) { size = 1.3f; }

        m_RythmTransf.localScale = Vector3.one * size * m_BaseRythmSize;
    }
}
