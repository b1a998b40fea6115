/*
 * Holds a placeable weapon's durability and grid slot, and drives its life cycle. An unset weapon
 * becomes set when it touches a WeaponSetter while MainManager allows equipping, and it is
 * reported through RcvSetWeapon; SetWeapon marks it set without that report. Once set, each
 * EnemyWeapon hit costs one HP and fades the sprite by the fraction left. At zero HP the break is
 * reported and the object is destroyed. In voyage mode an unset non-drone weapon gets a sensor
 * indicator and deletes itself after a delay unless it has been set by then.
 */
using UnityEngine;

#region Description 武器の基本パラメータ
public class WeaponData : MonoBehaviour
{
    /// <summary>
    /// Start overwrites this default with the Armor value from GetValue02 or with
    /// CommonDefine.WeaponsDurability.
    /// </summary>
    public int m_Hp = 3;
    public WEAPON_TYPE m_WeaponType;
    public Collider2D m_MoneySensor;
    public Transform m_Transf;
    public SpriteRenderer m_SpriteR;
    /// <summary>
    /// Indicator spawned in voyage mode; it is destroyed when the weapon is set or deleted.
    /// </summary>
    GameObject m_WeaponSensor;

    public bool m_IsSet;
    public int m_SettingIndexX;
    public int m_SettingIndexY;

    public float m_NoDamageRemain = 0.0f;

    [SerializeField] bool m_IsDrone; // performancec対策でdroneは処理多いから外す

    void Start()
    {
        m_Transf = transform;

        if (m_IsDrone) {
            m_MoneySensor.enabled = false;
            gameObject.layer = 0;
        }

        if (m_WeaponType == WEAPON_TYPE.Armor) {
            // The cast truncates, so a GetValue02 of 4.7 gives armor 4 HP.
            m_Hp = (int)MainManager.I.GetValue02(m_WeaponType);
        }
        else {
            m_Hp = CommonDefine.WeaponsDurability;
        }

        m_SpriteR = GetComponent<SpriteRenderer>();

        // ボヤージュならセンサー設置
        if (!m_IsDrone && !m_IsSet && GameArchive.I.IsModeVoyage) {
            m_WeaponSensor = Instantiate(MainBinder.I.m_WeaponSensorPrefab, MainBinder.I.m_VoyageSensorTransf);
            WeaponSensorEffect _sensor = m_WeaponSensor.GetComponent<WeaponSensorEffect>();
            _sensor.SetSensor(transform, Color.white);
            Invoke("DeleteWeapon", CommonDefine.TIME_DELETE_VOYAGE_WEAPON);
        }
    }

    void DeleteWeapon()
    {
        // A weapon that was set before the delay ran out is kept.
        if (m_IsSet) { return; }

        if(m_WeaponSensor) {
            Destroy(m_WeaponSensor);
        }
        Destroy(gameObject);
    }

    /// <summary>
    /// The default of -1 restores HP fully and makes the sprite opaque. Any other value is added to
    /// HP, clamped to 0..max, and the alpha is redrawn as HP divided by max. For example, with
    /// durability 3, HP 1 and a repair of 1, HP becomes 2 and alpha about 0.67. A weapon already at
    /// max returns without changes. For Armor, max is read from GetValue02 on every call.
    /// </summary>
    public void RestoreHp(int _repairValue = -1)
    {
        // fully restore
        if(_repairValue == -1) {
            if (m_WeaponType == WEAPON_TYPE.Armor) {
                m_Hp = (int)MainManager.I.GetValue02(m_WeaponType);
            }
            else {
                m_Hp = CommonDefine.WeaponsDurability;
            }
            m_SpriteR.color = Color.white;
        }
        // specific value
        else {
            if (m_WeaponType == WEAPON_TYPE.Armor) {
                if(m_Hp == (int)MainManager.I.GetValue02(m_WeaponType)) {
                    return;
                }
            }
            else {
                if(m_Hp == CommonDefine.WeaponsDurability) {
                    return;
                }
            }

            m_Hp += _repairValue;
            float _alpha = 1.0f;
            if(m_WeaponType == WEAPON_TYPE.Armor) {
                m_Hp = Mathf.Clamp(m_Hp, 0, (int)MainManager.I.GetValue02(m_WeaponType));
                _alpha = m_Hp / MainManager.I.GetValue02(m_WeaponType);
            }
            else {
                m_Hp = Mathf.Clamp(m_Hp, 0, CommonDefine.WeaponsDurability);
                _alpha = (float)m_Hp / (float)CommonDefine.WeaponsDurability;
            }

            m_SpriteR.color = new Vector4(1, 1, 1, _alpha);
        }
    }

    void OnTriggerEnter2D(Collider2D _coll)
    {
        // Set weapons handle incoming damage; unset weapons look for a slot to occupy.
        if (m_IsSet) {

            // Ult中はダメージ受けない
            if (MainManager.I.IsNoDamage) {
                return;
            }

            // 被弾判定
            if (_coll.gameObject.CompareTag("EnemyWeapon") && m_Hp > 0 && !MainManager.I.m_NoWeaponDamage) {

                SoundMgr.I.PlaySe(SeType.WeaponDamage);

                m_Hp--;
                EffectMgr.I.PlayEffect(MAIN_EFFECT.HitDamageWeapon, transform.position);

                // アーマーの場合コリジョン内蔵がPlayerAttackなので
                if (m_WeaponType == WEAPON_TYPE.Armor) {
                    // For armor, the hitting collider is also passed to a child PlayerAttackColl
                    // when one exists.
                    var _attack = GetComponentInChildren<PlayerAttackColl>();

                    if (_attack) {
                        _attack.GetEnemyParamAndDamage(_coll);
                    }
                }

                // HPクリアになったら
                if (m_Hp <= 0) {
                    // The break is reported before Destroy so the manager receives this weapon.
                    MainManager.I.RcvBreakWeapon(this);
                    Destroy(gameObject);
                }
                // お疲れモードだよ
                else {
                    // With durability 3 and HP 2, the sprite drops to alpha about 0.67.
                    float _alpha = 1.0f;
                    if (m_WeaponType == WEAPON_TYPE.Armor) {
                        _alpha = m_Hp / MainManager.I.GetValue02(m_WeaponType);
                    }
                    else {
                        _alpha = (float)m_Hp / (float)CommonDefine.WeaponsDurability;
                    }

                    m_SpriteR.color = new Vector4(1, 1, 1, _alpha);
                }
            }
        }
        else {

            // セット前の武器は敵弾と接触しない
            // 敵弾ならリターン
            if (_coll.gameObject.CompareTag("EnemyWeapon")) {
                return;
            }

            // セット出来ないならリターン
            if (!MainManager.I.CanEquip) {
                return;
            }

            WeaponSetter _setter = _coll.GetComponent<WeaponSetter>();
            if(!_setter) {
                return;
            }

            // Turning off the setter's collider stops that slot from triggering further weapons.
            m_IsSet = true;
            _setter.SetColl(false);
            m_MoneySensor.enabled = true;

            // The setter's indices are copied here and passed on, so the weapon remembers its
            // slot.
            m_SettingIndexX = _setter.m_IndexX;
            m_SettingIndexY = _setter.m_IndexY;

            // 武器セットするよ
            MainManager.I.RcvSetWeapon(this, _setter.m_IndexX, _setter.m_IndexY);

            // ボヤージュならセンサー消して
            if (GameArchive.I.IsModeVoyage) {
                if (m_WeaponSensor) {
                    Destroy(m_WeaponSensor);
                }
            }
        }
    }

    /// <summary>
    /// Marks the weapon set at the given indices. Unlike the collision path, it does not touch any
    /// WeaponSetter, RcvSetWeapon or the voyage sensor.
    /// </summary>
    public void SetWeapon(int _indexX, int _indexY)
    {
        m_IsSet = true;
        m_MoneySensor.enabled = true;

        m_SettingIndexX = _indexX;
        m_SettingIndexY = _indexY;
    }
}
#endregion
