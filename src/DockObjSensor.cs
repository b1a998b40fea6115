/*
 * Forwards every 2D trigger entry to DockFlow with this sensor's inspector-set upgrade and weapon
 * type; DockFlow opens the upgrade panel only while it is in Wait.
 */
using UnityEngine;

public class DockObjSensor : MonoBehaviour
{
    [SerializeField] private UPGRADE m_Upgrade           = UPGRADE.Status;
    [SerializeField] private WEAPON_TYPE m_WeaponType    = WEAPON_TYPE.None;

    private void OnTriggerEnter2D(Collider2D _coll)
    {
        DockFlow.I.RcvDockObjSensor(m_Upgrade, m_WeaponType);
    }
}
