/*
 * Each frame sets the rigidbody's velocity to ten times its offset from the followed transform, so
 * it trails behind that transform.
 */
using UnityEngine;

#region Description 慣性つけるときに使った
public class SpikeBaseRigid : MonoBehaviour
{
    [SerializeField] Rigidbody2D m_Rigid;
    [SerializeField] Transform m_FollowTrans;

    void Update()
    {
        Vector2 _vec = (Vector2)m_FollowTrans.position - m_Rigid.position;

        // 移動
        m_Rigid.velocity = _vec * 10.0f;
    }
}
#endregion
