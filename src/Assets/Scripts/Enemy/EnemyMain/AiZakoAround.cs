/*
 * Orbits an enemy around a point two units below its enable position, in a randomly chosen
 * direction, while spinning its sprite the same way.
 */
using UnityEngine;

public class AiZakoAround : MonoBehaviour
{
    [SerializeField]
    private float m_MoveSpeed = 5.0f;
    [SerializeField]
    private Transform m_MyTransf;
    [SerializeField]
    private Transform m_SpriteTransf;

    private EnemyCommonParam m_Param;
    private Vector3 m_BasePos = Vector3.zero;
    private Vector3 m_axis = new Vector3(0, 0, 1);

    void OnEnable()
    {
        // The center is taken once per activation; later motion does not move it.
        m_BasePos = new Vector3(m_MyTransf.position.x, m_MyTransf.position.y - 2);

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

        m_MyTransf.RotateAround(m_BasePos, m_axis, m_MoveSpeed * SelnobexTime.GetWorldSpeed());
        // The sprite turns 360 times world speed degrees each frame on its own transform,
        // independent of the orbit speed.
        m_SpriteTransf.Rotate(m_axis * 360 * SelnobexTime.GetWorldSpeed());
    }
}
