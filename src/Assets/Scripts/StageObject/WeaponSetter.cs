/*
 * Marks a grid slot with X and Y indices and lets a placed weapon switch off the slot's collider.
 */
using UnityEngine;

#region Description setポジションの判定
public class WeaponSetter : MonoBehaviour
{
    [SerializeField] Collider2D m_Coll;

    public int m_IndexX;
    public int m_IndexY;

    /// <summary>
    /// Takes Y first, then X.
    /// </summary>
    public void SetIndex(int _y, int _x)
    {
        m_IndexX = _x;
        m_IndexY = _y;
    }

    public void SetColl(bool _act)
    {
        m_Coll.enabled = _act;
    }
}
#endregion
