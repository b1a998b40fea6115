/*
 * Forwards a button press, with the upgrade target set in the inspector, to
 * UiUpgrade.I.RcvUpGrade, which decides whether it can be bought.
 */
using UnityEngine;

public class UpgradeButton : MonoBehaviour
{
    [SerializeField] UPGRADE m_UpgradeType = default(UPGRADE);
    [SerializeField] WEAPON_TYPE m_WeaponType = WEAPON_TYPE.None;
    [SerializeField] int m_UpgradeElementNo = 0;
    [SerializeField] UPGRADE_SHIP m_UpgradeShipType = UPGRADE_SHIP.None;
    [SerializeField] UPGRADE_BOMB m_UpgradeBombType = UPGRADE_BOMB.None;

    public void PushedUpgrade()
    {
        UiUpgrade.I.RcvUpGrade(m_UpgradeType,m_WeaponType,m_UpgradeElementNo,m_UpgradeShipType, m_UpgradeBombType);
    }
}
