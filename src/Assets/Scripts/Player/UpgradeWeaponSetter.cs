/*
 * Fills one upgrade panel of up to three rows. For each row it reads the saved level from
 * GameArchive and the maximum and next cost from UpgradeMaster. It then writes either the cost or
 * Max Lv into that row's text and colours its level pips. Ship and bomb panels use three fixed
 * sub-upgrades; weapon and drone panels use elements 0 to 2 and hide rows whose maximum is 0. If a
 * damage text is attached, it also shows the weapon's base damage times the level-dependent rate
 * of element 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradeWeaponSetter : MonoBehaviour
{
    [SerializeField] UPGRADE m_UpgradeType = UPGRADE.Weapon;
    [SerializeField] WEAPON_TYPE m_WeaponType = default(WEAPON_TYPE);
    /// <summary>
    /// Row-indexed: m_CostText[i] and m_LvObjs[i] belong to the same row, and both need three
    /// entries.
    /// </summary>
    [SerializeField] Text[] m_CostText = new Text[3];
    [SerializeField] Text m_DamageText = null;
    [SerializeField] GameObject[] m_LvObjs = new GameObject[3];

    public void SetUpgrade()
    {
        int currentLv = 0;
        int maxLv = 0;
        int cost = 0;

        switch (m_UpgradeType)
        {
            // Rows 0 to 2 are Remain, WeaponScaner and Size.
            case UPGRADE.Ship:
                currentLv = GameArchive.I.GetUpgradeLv(m_UpgradeType, WEAPON_TYPE.None, 0, UPGRADE_SHIP.Remain, UPGRADE_BOMB.None);
                maxLv = UpgradeMaster.I.GetMaxLv(m_UpgradeType, WEAPON_TYPE.None, 0, UPGRADE_SHIP.Remain, UPGRADE_BOMB.None);
                if (currentLv >= maxLv)
                {
                    SetMax(0);
                }
                else
                {
                    // Price of the next level, so a current level of 2 shows GetCost(3).
                    cost = UpgradeMaster.I.GetCost(currentLv + 1, m_UpgradeType, WEAPON_TYPE.None, 0, UPGRADE_SHIP.Remain, UPGRADE_BOMB.None);
                    SetCost(0, cost);
                }
                SetLevelObj(0, currentLv, maxLv);

                currentLv = GameArchive.I.GetUpgradeLv(m_UpgradeType, WEAPON_TYPE.None, 0, UPGRADE_SHIP.WeaponScaner, UPGRADE_BOMB.None);
                maxLv = UpgradeMaster.I.GetMaxLv(m_UpgradeType, WEAPON_TYPE.None, 0, UPGRADE_SHIP.WeaponScaner, UPGRADE_BOMB.None);
                if (currentLv >= maxLv)
                {
                    SetMax(1);
                }
                else
                {
                    cost = UpgradeMaster.I.GetCost(currentLv + 1, m_UpgradeType, WEAPON_TYPE.None, 0, UPGRADE_SHIP.WeaponScaner, UPGRADE_BOMB.None);
                    SetCost(1, cost);
                }
                SetLevelObj(1, currentLv, maxLv);

                currentLv = GameArchive.I.GetUpgradeLv(m_UpgradeType, WEAPON_TYPE.None, 0, UPGRADE_SHIP.Size, UPGRADE_BOMB.None);
                maxLv = UpgradeMaster.I.GetMaxLv(m_UpgradeType, WEAPON_TYPE.None, 0, UPGRADE_SHIP.Size, UPGRADE_BOMB.None);
                if (currentLv >= maxLv)
                {
                    SetMax(2);
                }
                else
                {
                    cost = UpgradeMaster.I.GetCost(currentLv + 1, m_UpgradeType, WEAPON_TYPE.None, 0, UPGRADE_SHIP.Size, UPGRADE_BOMB.None);
                    SetCost(2, cost);
                }
                SetLevelObj(2, currentLv, maxLv);
                break;
            // Rows 0 to 2 are Num, Range and Time.
            case UPGRADE.Bomb:
                currentLv = GameArchive.I.GetUpgradeLv(m_UpgradeType, WEAPON_TYPE.None, 0, UPGRADE_SHIP.None, UPGRADE_BOMB.Num);
                maxLv = UpgradeMaster.I.GetMaxLv(m_UpgradeType, WEAPON_TYPE.None, 0, UPGRADE_SHIP.None, UPGRADE_BOMB.Num);
                if (currentLv >= maxLv)
                {
                    SetMax(0);
                }
                else
                {
                    cost = UpgradeMaster.I.GetCost(currentLv + 1, m_UpgradeType, WEAPON_TYPE.None, 0, UPGRADE_SHIP.None, UPGRADE_BOMB.Num);
                    SetCost(0, cost);
                }
                SetLevelObj(0, currentLv, maxLv);

                currentLv = GameArchive.I.GetUpgradeLv(m_UpgradeType, WEAPON_TYPE.None, 0, UPGRADE_SHIP.None, UPGRADE_BOMB.Range);
                maxLv = UpgradeMaster.I.GetMaxLv(m_UpgradeType, WEAPON_TYPE.None, 0, UPGRADE_SHIP.None, UPGRADE_BOMB.Range);
                if (currentLv >= maxLv)
                {
                    SetMax(1);
                }
                else
                {
                    cost = UpgradeMaster.I.GetCost(currentLv + 1, m_UpgradeType, WEAPON_TYPE.None, 0, UPGRADE_SHIP.None, UPGRADE_BOMB.Range);
                    SetCost(1, cost);
                }
                SetLevelObj(1, currentLv, maxLv);

                currentLv = GameArchive.I.GetUpgradeLv(m_UpgradeType, WEAPON_TYPE.None, 0, UPGRADE_SHIP.None, UPGRADE_BOMB.Time);
                maxLv = UpgradeMaster.I.GetMaxLv(m_UpgradeType, WEAPON_TYPE.None, 0, UPGRADE_SHIP.None, UPGRADE_BOMB.Time);
                if (currentLv >= maxLv)
                {
                    SetMax(2);
                }
                else
                {
                    cost = UpgradeMaster.I.GetCost(currentLv + 1, m_UpgradeType, WEAPON_TYPE.None, 0, UPGRADE_SHIP.None, UPGRADE_BOMB.Time);
                    SetCost(2, cost);
                }
                SetLevelObj(2, currentLv, maxLv);
                break;
            case UPGRADE.Weapon:
            case UPGRADE.Drone:
                // Element number i doubles as the row index.
                for (int i = 0; i < 3; i++)
                {
                    currentLv = GameArchive.I.GetUpgradeLv(m_UpgradeType, m_WeaponType, i, UPGRADE_SHIP.None, UPGRADE_BOMB.None);
                    maxLv = UpgradeMaster.I.GetMaxLv(m_UpgradeType, m_WeaponType, i, UPGRADE_SHIP.None, UPGRADE_BOMB.None);

                    //要素が存在しないな
                    if (maxLv <= 0)
                    {
                        m_LvObjs[i].transform.parent.gameObject.SetActive(false);
                        continue;
                    }

                    if (currentLv >= maxLv)
                    {
                        SetMax(i);
                    }
                    else
                    {
                        cost = UpgradeMaster.I.GetCost(currentLv + 1, m_UpgradeType, m_WeaponType, i, UPGRADE_SHIP.None, UPGRADE_BOMB.None);
                        SetCost(i, cost);
                    }
                    SetLevelObj(i, currentLv, maxLv);
                }
                break;
        }

        if (m_DamageText)
        {
            // A TransrateText on the label is disabled before the text is written here.
            var transText = m_DamageText.GetComponent<TransrateText>();
            if (transText)
            {
                transText.enabled = false;
            }
            // The shown damage scales with element 1's level.
            currentLv = GameArchive.I.GetUpgradeLv(m_UpgradeType, m_WeaponType, 1, UPGRADE_SHIP.None, UPGRADE_BOMB.None);
            var rate = UpgradeMaster.I.GetValue(currentLv, m_UpgradeType, m_WeaponType, 1, UPGRADE_SHIP.None, UPGRADE_BOMB.None);
            // 10 is used when MasterData has no parameters for this weapon.
            var damage = 10;
            var param = MasterData.I.GetWeaponParam(m_WeaponType);
            if (param != null)
            {
                damage = MasterData.I.GetWeaponParam(m_WeaponType).Damage;
            }

            // Truncated toward zero, e.g. damage 12 with rate 1.25 gives 15.
            var result = (int)(damage * rate);

            if (GameArchive.I.RegionIsJapan())
            {
                m_DamageText.text = "ダメージ (" + result + ")";
            }
            else
            {
                m_DamageText.text = "Damage (" + result + ")";
            }
        }

    }

    /// <summary>
    /// Makes the row show maxLv pips, white for owned levels and the default text colour for the
    /// rest.
    /// </summary>
    void SetLevelObj(int _index, int _currentLv, int _maxLv)
    {
        //アタッチされてた数とlvの数があっているか
        //1~5がデフォなのでそれ以上の場合コピーしてでも生成
        var imgs = m_LvObjs[_index].transform.GetComponentsInChildren<Image>();
        // Clones the first pip once for each level from 6 up to maxLv, making maxLv - 5 copies, so
        // five default pips with maxLv 8 end up as eight.
        if (imgs.Length < _maxLv)
        {
            var copyImg = imgs[0];
            if (copyImg)
            {
                var copyObj = copyImg.gameObject;
                for (int i = 6; i <= _maxLv; i++)
                {
                    Instantiate(copyObj, m_LvObjs[_index].transform, false);
                }
            }
            // Re-read so the colouring loop sees the clones.
            imgs = m_LvObjs[_index].transform.GetComponentsInChildren<Image>();
        }

        //ここで数が決まるので前から白塗りをしていく
        var num = imgs.Length;
        // E.g. maxLv 3 and currentLv 1 with five pips: pip 0 is white, pips 1 and 2 take the
        // default colour, and pips 3 and 4 are hidden.
        for (int i = 0; i < num; i++)
        {
            if (i + 1 > _maxLv)
            {//アクティブにしない(強化の余地なし)
                imgs[i].enabled = false;
            }
            else if (i + 1 <= _currentLv)
            {//現在の強化値ぶんは白
                imgs[i].color = Color.white;
            }
            else
            {//なくても良い分はグレー
                imgs[i].color = CommonDefine.DefaultTextColor;
            }
        }

    }

    /// <summary>
    /// A maxed row shows a fixed label and colour instead of a price.
    /// </summary>
    void SetMax(int _index)
    {
        m_CostText[_index].text = "Max Lv";
        m_CostText[_index].color = new Vector4(1, 0.56f, 0.37f, 1);
    }

    void SetCost(int _index, int _cost)
    {
        // Red when current cash is below the price; equal cash counts as affordable.
        bool isUpgrade = LocalDataMgr.I.m_GameData.m_Cash >= _cost;
        m_CostText[_index].text = _cost.ToString();
        if (isUpgrade)
        {
            m_CostText[_index].color = CommonDefine.DefaultTextColor;
        }
        else
        {
            m_CostText[_index].color = CommonDefine.DefaultTextColorRed;
        }
    }
}
