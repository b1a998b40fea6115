/*
 * Homes an enemy on the enemy target by turning its local up axis toward the target every frame
 * and moving along that axis when allowed.
 */
using UnityEngine;

public class AiZakoMove : MonoBehaviour
{
    [SerializeField]
    private float m_MoveSpeed = 5.0f;
    [SerializeField]
    private Transform m_MyTransf;

    private EnemyCommonParam m_Param;

    void Update()
    {
        // Aiming runs before the movement check, so a held enemy still turns to face the target.
        SetTargetPos();

        if (m_Param == null) { m_Param = this.GetComponent<EnemyCommonParam>(); }
        if (m_Param)
        {
            if (!m_Param.m_CanMove) { return; }
        }

        Vector3 vect = m_MyTransf.rotation * new Vector3(0, m_MoveSpeed, 0);
        m_MyTransf.position += vect * SelnobexTime.GetWorldSpeed();
    }

    /// <summary>
    /// 目標地点を設定
    /// </summary>
    private void SetTargetPos()
    {
        Vector2 vect = MainManager.I.EnemyTargetTransf.position - m_MyTransf.position;
        // Minus 90 maps the world angle of the target direction onto the up axis.
        float ang = Mathf.Atan2(vect.y, vect.x) * Mathf.Rad2Deg - 90;
        m_MyTransf.localRotation = Quaternion.AngleAxis(ang, Vector3.forward);
    }
}
