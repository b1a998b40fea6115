/*
 * Serializable upgrade state that GameArchive.GetUpgradeLv reads and UpgradeLv increments. It
 * holds three ship levels, one UpgradeWeaponData per weapon with three levels each, three bomb
 * levels and three drone values. UpGradeValueAndCost entries pair a value with a cost, and the
 * weapon variant groups three arrays of them.
 */
using UnityEngine;

/// <summary>
/// アップグレードデータ
/// </summary>
[System.Serializable]
public class UpgradeData
{
    public int RemainLv = 0;
    public int WeaponScanerLv = 0;
    public int ShipSizeLv = 0;

    /// <summary>
    /// Each weapon entry is created along with the object, so the lookups in GameArchive have an
    /// object to read and increment.
    /// </summary>
    public UpgradeWeaponData m_SingleShotData = new UpgradeWeaponData();
    public UpgradeWeaponData m_DoubleShotData = new UpgradeWeaponData();
    public UpgradeWeaponData m_LaserData = new UpgradeWeaponData();
    public UpgradeWeaponData m_ShotGunData = new UpgradeWeaponData();
    public UpgradeWeaponData m_PenetrateData = new UpgradeWeaponData();
    public UpgradeWeaponData m_Way3Data = new UpgradeWeaponData();
    public UpgradeWeaponData m_SpikeData = new UpgradeWeaponData();
    public UpgradeWeaponData m_MineData = new UpgradeWeaponData();
    public UpgradeWeaponData m_ThrusterData = new UpgradeWeaponData();
    public UpgradeWeaponData m_MissileData = new UpgradeWeaponData();
    public UpgradeWeaponData m_BouncyShotData = new UpgradeWeaponData();
    public UpgradeWeaponData m_ArmorData = new UpgradeWeaponData();
    
    public int BombDamageLv = 0;
    public int BombRangeLv = 0;
    public int BombTimeLv = 0;

    public int DroneType = 0;
    public int DroneEffect = 0;
    public int DroneSlot = 0;

}

[System.Serializable]
public class UpgradeWeaponData
{
    /// <summary>
    /// Element indexes 0, 1 and 2 in GameArchive select these three fields in this order.
    /// </summary>
    public int AppearanceRateLv;
    public int Value01Lv;
    public int Value02Lv;

}
/// <summary>
/// アップグレード時の値とコスト
/// </summary>
[System.Serializable]
public class UpGradeValueAndCost
{
    /// <summary>
    /// Defaults for entries that are not set otherwise.
    /// </summary>
    public float Value = 1.0f;
    public int Cost = 500;
}


/// <summary>
/// アップグレード時の値とコスト
/// </summary>
[System.Serializable]
public class UpGradeValueAndCostWeapon
{


    /// <summary>
    /// Each array is created with six slots that hold null until something assigns them.
    /// </summary>
    public UpGradeValueAndCost[] m_AppearRate = new UpGradeValueAndCost[6];
    public UpGradeValueAndCost[] m_Value01 = new UpGradeValueAndCost[6];
    public UpGradeValueAndCost[] m_Value02 = new UpGradeValueAndCost[6];
}
