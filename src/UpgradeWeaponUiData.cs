using UnityEngine;

/// <summary>
/// 武器購入ボックスのデータ
/// </summary>
[System.Serializable]
public class UpgradeWeaponUiData
{
    /// <summary>購入する物の種類</summary>
    public WEAPON_TYPE m_type;

    /// <summary>ボタンにアタッチされているスクリプト</summary>
    public UpgradeWeaponSetter m_UpgradeWeaponSetter = null;
}
