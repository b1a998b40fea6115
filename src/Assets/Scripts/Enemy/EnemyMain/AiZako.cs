/*
 * Circles an enemy around a point just below where it was enabled, while pulsing its sprite scale
 * with the sound visualizer.
 */
using UnityEngine;

public class AiZako : MonoBehaviour
{
    [SerializeField]
    private float m_BaseRythmSize = 1.0f;
    [SerializeField]
    private float m_MoveSpeed = 1000.0f;
    [SerializeField]
    private Transform m_MyTransf;
    [SerializeField]
    private Transform m_RythmTransf;

    private EnemyCommonParam m_Param;
    private Vector3 m_BasePos = Vector3.zero;
    private Vector3 m_axis = new Vector3(0, 0, 1);

    void OnEnable()
    {
        // The orbit center is 0.3 units below the enable position and stays fixed for this
        // activation.
        m_BasePos = new Vector3(m_MyTransf.position.x, m_MyTransf.position.y - 0.3f);

        // Orbit direction is a coin flip between the positive and negative z axis.
        int randRot = UnityEngine.Random.Range(0, 2);
        if (randRot == 0)
        {
            m_axis = new Vector3(0, 0, 1);
        }
        else
        {
            m_axis = new Vector3(0, 0, -1);
        }
    }

    void Update ()
    {
        if (m_Param == null) { m_Param = this.GetComponent<EnemyCommonParam>(); }
        if (m_Param)
        {
            if (!m_Param.m_CanMove) { return; }
        }

        // The scale is capped at 1.3: a level of 0.1 gives 1.15, and anything above 0.2 clamps to
        // 1.3.
        float size = 1 + (SoundMgr.I.VisiualizeSize * 1.5f);
        if (size > 1.3f) { size = 1.3f; }

        m_RythmTransf.localScale = Vector3.one * size * m_BaseRythmSize;
        // RotateAround takes degrees, so the speed is degrees per frame, scaled by world speed.
        m_MyTransf.RotateAround(m_BasePos, m_axis, m_MoveSpeed * SelnobexTime.GetWorldSpeed());
    }
}
