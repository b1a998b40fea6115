using System;
using UnityEngine;

public class UpgradeMaster : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to run Awake; later instances destroy themselves instead of
    /// replacing it, so callers read the tables of that first instance.
    /// </summary>
    public static UpgradeMaster I { get; private set; }

    #region パラメータテーブル

    //自機系統
    [SerializeField] UpGradeValueAndCost[] m_ShipsRemain;//残機
    /// <summary>
    /// Like the other UpGradeValueAndCost arrays here, this is indexed by upgrade level starting at
    /// 0, and each entry gives both the Value and the Cost for that level; Length minus one is the
    /// top level that GetMaxLv reports.
    /// </summary>
    [SerializeField] UpGradeValueAndCost[] m_WeaponScaner;//索敵
    [SerializeField] UpGradeValueAndCost[] m_ShipsSize;//自機サイズ

    //ボム系統
    [SerializeField] UpGradeValueAndCost[] m_BombNum;//ボム所持数
    [SerializeField] UpGradeValueAndCost[] m_BombRange;//ボム攻撃範囲
    [SerializeField] UpGradeValueAndCost[] m_BombTime;//ボム無敵時間

    //ドローン系統
    [SerializeField] UpGradeValueAndCost[] m_DroneType;//ドローン種類数
    [SerializeField] UpGradeValueAndCost[] m_DroneEffect;//ドローン能力倍率
    [SerializeField] UpGradeValueAndCost[] m_DroneSlot;//ドローンスロット数

    //シングルショット
    [SerializeField] UpGradeValueAndCostWeapon m_WeaponSingleShot;

    //ダブルショット
    [SerializeField] UpGradeValueAndCostWeapon m_WeaponDoubleShot;

    //ペネトレートショット
    [SerializeField] UpGradeValueAndCostWeapon m_WeaponPenetrateShot;

    //ショットガン
    [SerializeField] UpGradeValueAndCostWeapon m_WeaponShotGun;

    //レーザー
    [SerializeField] UpGradeValueAndCostWeapon m_WeaponLaser;

    //3Wayショット
    [SerializeField] UpGradeValueAndCostWeapon m_WeaponWay3Shot;

    //機雷
    [SerializeField] UpGradeValueAndCostWeapon m_WeaponMine;

    //スパイクショット
    [SerializeField] UpGradeValueAndCostWeapon m_WeaponSpikeShot;

    //エンジンショット
    [SerializeField] UpGradeValueAndCostWeapon m_WeaponEngineShot;

    //ミサイル
    [SerializeField] UpGradeValueAndCostWeapon m_WeaponMissile;

    //跳ね返る弾
    [SerializeField] UpGradeValueAndCostWeapon m_WeaponBouncy;

    //アーマー
    [SerializeField] UpGradeValueAndCostWeapon m_WeaponArmor;

    #endregion パラメータテーブル

    /// <summary>
    /// Keeps the first instance as I; a later one destroys its whole GameObject, not just this
    /// component, and returns before it can overwrite I.
    /// </summary>
    private void Awake()
    {
        if(I != null)
        {
            Destroy( this.gameObject );
            return;
        }
        I = this;
    }

    /// <summary>
    /// Returns the cost stored at index _lv of the selected table. Example: with a three-entry
    /// m_BombRange, GetMaxLv gives 2, so levels 0 to 2 return m_BombRange[0..2].Cost and level 3
    /// logs an error and returns 0. The ship and bomb selectors default to None, so a Ship or Bomb
    /// query must pass its enum; with None, level 0 falls through to the inner default and returns
    /// 500, while any higher level returns 0.
    /// </summary>
    public int GetCost( int _lv, UPGRADE _upgradeType, WEAPON_TYPE _weaponType, int _weaponElementNo, UPGRADE_SHIP _upgradeShipType = UPGRADE_SHIP.None, UPGRADE_BOMB _upgradeBombType = UPGRADE_BOMB.None )
    {
        // Stays 500 when no inner case matches, so an unmatched selector still yields a cost after
        // the error is logged.
        int val = 500;

        // GetMaxLv returns an index, not a count, so a _lv equal to it is still a valid level.
        int maxLv = GetMaxLv( _upgradeType, _weaponType, _weaponElementNo, _upgradeShipType, _upgradeBombType );
        if(_lv > maxLv)
        {
            Debug.LogError( "存在しないコストです。コストを0にします" );
            return 0;
        }

        // An unlisted UPGRADE value reaches the outer default and returns the 500 fallback for
        // level 0, since GetMaxLv gave 0 for it.
        switch (_upgradeType)
        {
            case UPGRADE.Ship:
                switch (_upgradeShipType)
                {
                    default:
                        Debug.LogError( "存在しないコストです" );
                        break;
                    case (UPGRADE_SHIP.Remain):
                        val = m_ShipsRemain[_lv].Cost;
                        break;
                    case (UPGRADE_SHIP.WeaponScaner):
                        val = m_WeaponScaner[_lv].Cost;
                        break;
                    case (UPGRADE_SHIP.Size):
                        val = m_ShipsSize[_lv].Cost;
                        break;
                }
                break;

            case UPGRADE.Weapon:
                    // Starts as a fresh instance, and each listed weapon type replaces it with
                    // that weapon's serialized table.
                    UpGradeValueAndCostWeapon weapon = new UpGradeValueAndCostWeapon();
                    switch (_weaponType) {
                        default:
                            Debug.LogError( "存在しないコストです" );
                            break;
                        case WEAPON_TYPE.SingleShot:
                            weapon = m_WeaponSingleShot;
                            break;
                        case WEAPON_TYPE.DubbleShot:
                            weapon = m_WeaponDoubleShot;
                            break;
                        case WEAPON_TYPE.Way3:
                            weapon = m_WeaponWay3Shot;
                            break;
                        case WEAPON_TYPE.Penetrate:
                            weapon = m_WeaponPenetrateShot;
                            break;
                        case WEAPON_TYPE.Laser:
                            weapon = m_WeaponLaser;
                            break;
                        case WEAPON_TYPE.ShotGun:
                            weapon = m_WeaponShotGun;
                            break;
                        case WEAPON_TYPE.Mine:
                            weapon = m_WeaponMine;
                            break;
                        case WEAPON_TYPE.Spike:
                            weapon = m_WeaponSpikeShot;
                            break;
                        case WEAPON_TYPE.Engine:
                            weapon = m_WeaponEngineShot;
                            break;
                        case WEAPON_TYPE.Missile:
                            weapon = m_WeaponMissile;
                            break;
                        case WEAPON_TYPE.BouncyShot:
                            weapon = m_WeaponBouncy;
                            break;
                        case WEAPON_TYPE.Armor:
                            weapon = m_WeaponArmor;
                            break;
                    
                }

                // Element 0 reads the appear-rate table, 1 and 2 the weapon's two value tables;
                // GetMaxLv and GetValue use the same numbering.
                switch (_weaponElementNo) {
                    default:
                        Debug.LogError( "存在しないコストです" );
                        break;
                    case 0:
                        val = weapon.m_AppearRate[_lv].Cost;
                        break;
                    case 1:
                        val = weapon.m_Value01[_lv].Cost;
                        break;
                    case 2:
                        val = weapon.m_Value02[_lv].Cost;
                        break;
                }
                break;

            case UPGRADE.Bomb:
                switch (_upgradeBombType) {
                    default:
                        Debug.LogError( "存在しないコストです" );
                        break;
                    case (UPGRADE_BOMB.Num):
                        val = m_BombNum[_lv].Cost;
                        break;
                    case (UPGRADE_BOMB.Range):
                        val = m_BombRange[_lv].Cost;
                        break;
                    case (UPGRADE_BOMB.Time):
                        val = m_BombTime[_lv].Cost;
                        break;
                }
                break;

            case UPGRADE.Drone:
                // Drones have no sub-enum: _weaponElementNo 0, 1 and 2 pick the drone type-count,
                // effect-multiplier and slot-count tables.
                switch (_weaponElementNo) {
                    default:
                        Debug.LogError( "存在しないコストです" );
                        break;
                    case 0:
                        val = m_DroneType[_lv].Cost;
                        break;
                    case 1:
                        val = m_DroneEffect[_lv].Cost;
                        break;
                    case 2:
                        val = m_DroneSlot[_lv].Cost;
                        break;
                }
                break;

            default:
                    break;
        }

        return val;
    }

    /// <summary>
    /// Returns the highest valid level index, Length minus one, of the table chosen by the same
    /// selectors GetCost and GetValue use; for example, m_ShipsSize with four entries gives 3. An
    /// unknown selector and an empty array both give 0, the same result as a one-entry table, so 0
    /// alone doesn't tell those cases apart.
    /// </summary>
    public int GetMaxLv( UPGRADE _upgradeType, WEAPON_TYPE _weaponType, int _weaponElementNo, UPGRADE_SHIP _upgradeShipType, UPGRADE_BOMB _upgradeBombType ) {
        int maxLv = 0;

        switch (_upgradeType) {
            case UPGRADE.Ship:
                switch (_upgradeShipType) {
                    default:
                        Debug.LogError( "存在しないコストです" );
                        break;
                    case (UPGRADE_SHIP.Remain):
                        maxLv = m_ShipsRemain.Length;
                        break;
                    case (UPGRADE_SHIP.WeaponScaner):
                        maxLv = m_WeaponScaner.Length;
                        break;
                    case (UPGRADE_SHIP.Size):
                        maxLv = m_ShipsSize.Length;
                        break;
                }
                break;

            case UPGRADE.Weapon:
                UpGradeValueAndCostWeapon weapon = new UpGradeValueAndCostWeapon();
                switch (_weaponType) {
                    default:
                        Debug.LogError( "存在しないコストです" );
                        break;
                    case WEAPON_TYPE.SingleShot:
                        weapon = m_WeaponSingleShot;
                        break;
                    case WEAPON_TYPE.DubbleShot:
                        weapon = m_WeaponDoubleShot;
                        break;
                    case WEAPON_TYPE.Way3:
                        weapon = m_WeaponWay3Shot;
                        break;
                    case WEAPON_TYPE.Penetrate:
                        weapon = m_WeaponPenetrateShot;
                        break;
                    case WEAPON_TYPE.Laser:
                        weapon = m_WeaponLaser;
                        break;
                    case WEAPON_TYPE.ShotGun:
                        weapon = m_WeaponShotGun;
                        break;
                    case WEAPON_TYPE.Mine:
                        weapon = m_WeaponMine;
                        break;
                    case WEAPON_TYPE.Spike:
                        weapon = m_WeaponSpikeShot;
                        break;
                    case WEAPON_TYPE.Engine:
                        weapon = m_WeaponEngineShot;
                        break;
                    case WEAPON_TYPE.Missile:
                        weapon = m_WeaponMissile;
                        break;
                    case WEAPON_TYPE.BouncyShot:
                        weapon = m_WeaponBouncy;
                        break;
                    case WEAPON_TYPE.Armor:
                        weapon = m_WeaponArmor;
                        break;
                }

                switch (_weaponElementNo) {
                    default:
                        Debug.LogError( "存在しないコストです" );
                        break;
                    case 0:
                        maxLv = weapon.m_AppearRate.Length;
                        break;
                    case 1:
                        maxLv = weapon.m_Value01.Length;
                        break;
                    case 2:
                        maxLv = weapon.m_Value02.Length;
                        break;
                }
                break;

            case UPGRADE.Bomb:
                switch (_upgradeBombType) {
                    default:
                        Debug.LogError( "存在しないコストです" );
                        break;
                    case (UPGRADE_BOMB.Num):
                        maxLv = m_BombNum.Length;
                        break;
                    case (UPGRADE_BOMB.Range):
                        maxLv = m_BombRange.Length;
                        break;
                    case (UPGRADE_BOMB.Time):
                        maxLv = m_BombTime.Length;
                        break;
                }
                break;

            case UPGRADE.Drone:
                switch (_weaponElementNo) {
                    default:
                        Debug.LogError( "存在しないコストです" );
                        break;
                    case 0:
                        maxLv = m_DroneType.Length;
                        break;
                    case 1:
                        maxLv = m_DroneEffect.Length;
                        break;
                    case 2:
                        maxLv = m_DroneSlot.Length;
                        break;
                }
                break;

            default:
                break;
        }

        // Keeps the result from going to -1 when nothing was selected or the array is empty.
        if(maxLv>0){
            maxLv--;
        }

        return maxLv;
    }

    /// <summary>
    /// Returns the Value at index _lv of the selected table, except for weapon element 0, whose
    /// value is computed from the table's length rather than read from its entries.
    /// </summary>
    public float GetValue(int _lv, UPGRADE _upgradeType, WEAPON_TYPE _weaponType, int _weaponElementNo, UPGRADE_SHIP _upgradeShipType = UPGRADE_SHIP.None, UPGRADE_BOMB _upgradeBombType = UPGRADE_BOMB.None)
    {
        // Same 500 fallback as GetCost, returned when the level check passes but no inner case
        // matches.
        float val = 500;

        int maxLv = GetMaxLv(_upgradeType, _weaponType, _weaponElementNo, _upgradeShipType, _upgradeBombType);
        // Unlike GetCost, this also rejects a top index of 0, so an unknown selector, an empty
        // table and a one-entry table all return 0 here; it logs with Debug.Log rather than
        // LogError and puts the level and selectors in the message.
        if (_lv > maxLv || maxLv == 0)
        {
            Debug.Log("存在しないValueです。Valueを0にします:Lv" + _lv + ":" + _upgradeType + _weaponType + _weaponElementNo);
            return 0;
        }

        switch (_upgradeType) {
            case UPGRADE.Ship:
                switch (_upgradeShipType) {
                    default:
                        Debug.LogError( "存在しないValueです" );
                        break;
                    case (UPGRADE_SHIP.Remain):
                        val = m_ShipsRemain[_lv].Value;
                        break;
                    case (UPGRADE_SHIP.WeaponScaner):
                        val = m_WeaponScaner[_lv].Value;
                        break;
                    case (UPGRADE_SHIP.Size):
                        val = m_ShipsSize[_lv].Value;
                        break;
                }
                break;

            case UPGRADE.Weapon:
                UpGradeValueAndCostWeapon weapon = new UpGradeValueAndCostWeapon();
                switch ( _weaponType ) {
                    default:
                        Debug.LogError( "存在しないValueです" );
                        break;
                    case WEAPON_TYPE.SingleShot:
                        weapon = m_WeaponSingleShot;
                        break;
                    case WEAPON_TYPE.DubbleShot:
                        weapon = m_WeaponDoubleShot;
                        break;
                    case WEAPON_TYPE.Way3:
                        weapon = m_WeaponWay3Shot;
                        break;
                    case WEAPON_TYPE.Penetrate:
                        weapon = m_WeaponPenetrateShot;
                        break;
                    case WEAPON_TYPE.Laser:
                        weapon = m_WeaponLaser;
                        break;
                    case WEAPON_TYPE.ShotGun:
                        weapon = m_WeaponShotGun;
                        break;
                    case WEAPON_TYPE.Mine:
                        weapon = m_WeaponMine;
                        break;
                    case WEAPON_TYPE.Spike:
                        weapon = m_WeaponSpikeShot;
                        break;
                    case WEAPON_TYPE.Engine:
                        weapon = m_WeaponEngineShot;
                        break;
                    case WEAPON_TYPE.Missile:
                        weapon = m_WeaponMissile;
                        break;
                    case WEAPON_TYPE.BouncyShot:
                        weapon = m_WeaponBouncy;
                        break;
                    case WEAPON_TYPE.Armor:
                        weapon = m_WeaponArmor;
                        break;

                }

                switch (_weaponElementNo) {
                    default:
                        Debug.LogError( "存在しないValueです" );
                        break;
                    case 0:
                        // Rebuilds the whole per-level rate array on each call from the Length of
                        // m_AppearRate alone; the Value fields of its entries are not read. Level
                        // 0 is 0, levels 1 to Length-2 rise linearly from the minimum, and the top
                        // level reaches the full share.
                        var appearRateValue = new float[ weapon.m_AppearRate.Length ];
                        // Full share for one weapon kind, 100 divided by one fewer than the number
                        // of WEAPON_TYPE values; with 13 values that would be 100/12 ≈ 8.33.
                        float rateForOneUnit    = 100f / (Enum.GetValues(typeof(WEAPON_TYPE)).Length - 1 );
                        float appearRateMin     = CommonDefine.RateSpawnWeaponKindMin;
                        // Spreads the gap between minimum and full share over the middle levels.
                        // Example: full share 8.33, minimum 2 and Length 5 give a step of
                        // (8.33-2)/3 ≈ 2.11, so the levels read 0, 2, 4.11, 6.22, 8.33. With
                        // Length 2 the float divisor is 0, but the loop then runs no times and the
                        // step is never used, leaving 0 and the full share.
                        float appearRateStep = (rateForOneUnit - appearRateMin) / (weapon.m_AppearRate.Length - 2);
                        appearRateValue[0]      = 0f;
                        for( int i = 1; i < weapon.m_AppearRate.Length - 1; i++ ) {
                            appearRateValue[i]  = appearRateMin + appearRateStep * (i-1);
                        }
                        // Writing the top level directly pins it to the full share, which is also
                        // one step beyond the last middle value.
                        appearRateValue[ weapon.m_AppearRate.Length - 1 ]   = rateForOneUnit;
                        // _lv is already bounded above by GetMaxLv, which used the same
                        // m_AppearRate Length, so this index falls inside the array built here.
                        val = appearRateValue[_lv];

                        
                        break;
                    case 1:
                        // Elements 1 and 2 are read straight from their tables, unlike element 0.
                        val = weapon.m_Value01[_lv].Value;
                        break;
                    case 2:
                        val = weapon.m_Value02[_lv].Value;
                        break;
                }
                break;

            case UPGRADE.Bomb:
                switch (_upgradeBombType) {
                    default:
                        Debug.LogError( "存在しないValueです" );
                        break;
                    case (UPGRADE_BOMB.Num):
                        val = m_BombNum[_lv].Value;
                        break;
                    case (UPGRADE_BOMB.Range):
                        val = m_BombRange[_lv].Value;
                        break;
                    case (UPGRADE_BOMB.Time):
                        val = m_BombTime[_lv].Value;
                        break;
                }
                break;

            case UPGRADE.Drone:
                // Same drone numbering as in GetCost: 0 type count, 1 effect multiplier, 2 slot
                // count.
                switch (_weaponElementNo) {
                    default:
                        Debug.LogError( "存在しないValueです" );
                        break;
                    case 0:
                        val = m_DroneType[_lv].Value;
                        break;
                    case 1:
                        val = m_DroneEffect[_lv].Value;
                        break;
                    case 2:
                        val = m_DroneSlot[_lv].Value;
                        break;
                }
                break;

            default:
                break;
        }

        return val;
    }

}
