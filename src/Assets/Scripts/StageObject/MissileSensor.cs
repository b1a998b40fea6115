/*
 * Trigger sensor that hands any collider tagged EnemyWeak to its owning BulletMissile as the new
 * target.
 */
using UnityEngine;

#region Description 誘導弾のセンサー
public class MissileSensor : MonoBehaviour
{
    [SerializeField] BulletMissile m_Owner;

    void OnTriggerEnter2D(Collider2D _coll)
    {
        if (_coll.gameObject.CompareTag("EnemyWeak")) {
            m_Owner.RcvGetTarget(_coll.transform); // ターゲットゲット！
        }
    }
}
#endregion
