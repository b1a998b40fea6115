/*
 * Drives the dock's upgrade screen. RcvOpenUpgrade shows one of two panels: a one-time unlock
 * panel for a weapon still at level 0, or the upgrade panel for the ship, bomb, drone or an owned
 * weapon. It switches to Wait only after the dock fade finishes. RcvUpGrade, PushUnlock and
 * CloseAllUpgrade act only in Wait. Each purchase spends cash through GameArchive and calls
 * SetAllSetter, so every setter redraws its costs and level pips. m_IsUnlock records which panel
 * is open, so closing hides the right one and hands control back to DockFlow.
 */
using UnityEngine;
using UnityEngine.UI;

public class UiUpgrade : StateObjectBase<UiUpgrade, UiUpgrade.State>
{
    /// <summary>
    /// Set by the first instance to wake; buttons and other scripts reach the screen through it.
    /// </summary>
    public static UiUpgrade I { get; private set; }
    [SerializeField] Transform m_AllMainPanel = null;
    [SerializeField] Image m_CancelImage = null;
    [SerializeField] UpgradeWeaponUiData m_UpgradeShipSetter = null;
    [SerializeField] UpgradeWeaponUiData m_UpgradeBombSetter = null;
    [SerializeField] UpgradeWeaponUiData m_UpgradeDroneSetter = null;
    [SerializeField] UpgradeWeaponUiData[] m_UpgradeWeaponUiSetter = null;
    [SerializeField] UnlockTexts[] m_UnlockTextsCache = null;

    [SerializeField] Transform m_UnlockPanelTranf = null;
    [SerializeField] Image m_WeaponIcon = null;
    [SerializeField] Text m_UnlockText = null;
    [SerializeField] Text m_DetailText = null;
    [SerializeField] Text m_UnlockCostText = null;
    /// <summary>
    /// Weapon shown on the unlock panel; PushUnlock reads it again when buying.
    /// </summary>
    WEAPON_TYPE m_CurrentUnlock;
    /// <summary>
    /// True while the unlock panel, not the upgrade panel, is the open one; CloseAllUpgrade uses it
    /// to pick which panel to hide.
    /// </summary>
    bool m_IsUnlock;
    /// <summary>
    /// Price shown on the unlock panel, overwritten with the level-1 cost each time that panel
    /// opens.
    /// </summary>
    int m_UnlockCost = 500;

    void Awake()
    {
        if (I != null)
        {
            Destroy(gameObject);
            return;
        }
        I = this;
    }

    void Start()
    {
        // States are added in the same order as the State enum values, None then Wait.
        stateList.Add(new StateUpgradeNone(this));
        stateList.Add(new StateUpgradeWait(this));
        stateMachine = new StateMachine<UiUpgrade>();
        // Fills every setter with current levels and costs before the screen is first opened.
        SetAllSetter();
        ChangeState(State.None);
    }

    public void SetAllSetter()
    {
        m_UpgradeShipSetter.m_UpgradeWeaponSetter.SetUpgrade();
        m_UpgradeBombSetter.m_UpgradeWeaponSetter.SetUpgrade();
        m_UpgradeDroneSetter.m_UpgradeWeaponSetter.SetUpgrade();
        var uiNum = m_UpgradeWeaponUiSetter.Length;
        for (int i = 0; i < uiNum; i++)
        {
            // Weapon slots with no setter attached are skipped.
            if(m_UpgradeWeaponUiSetter[i].m_UpgradeWeaponSetter)
            {
                m_UpgradeWeaponUiSetter[i].m_UpgradeWeaponSetter.SetUpgrade();
            }
        }
    }

    public void RcvOpenUpgrade(UPGRADE _upgradeType, WEAPON_TYPE _weaponType)
    {
        // Ignored while a panel is open or waiting on its fade, which stops double opens.
        if (!IsCurrentState(State.None)) return;

        SoundMgr.I.PlaySe(SeType.OpenPanel, 1, 1, 0);

        m_IsUnlock = false;
        //分からないものは無視
        if (_upgradeType == UPGRADE.Weapon && _weaponType != WEAPON_TYPE.None && _weaponType != WEAPON_TYPE.SingleShot)
        {
            // A weapon other than None or SingleShot at level 0 is not owned yet, so it gets the
            // unlock panel. Its price is the level-1 cost, since lv + 1 is 1 when lv is 0.
            var lv = GameArchive.I.GetUpgradeLv(_upgradeType, _weaponType, 0, UPGRADE_SHIP.None, UPGRADE_BOMB.None);
            if (lv == 0)
            {
                m_IsUnlock = true;
                m_CurrentUnlock = _weaponType;

                m_UnlockCost = UpgradeMaster.I.GetCost(lv + 1, _upgradeType, _weaponType, 0, UPGRADE_SHIP.None, UPGRADE_BOMB.None);
            }
        }

        if (m_IsUnlock)
        {

            // Index 0 is used in the Japan region and index 1 everywhere else.
            int langIdx = 0;

            if (!GameArchive.I.RegionIsJapan())
            {
                langIdx = 1;
            }

            // m_UnlockTextsCache is indexed by the weapon enum's integer value.
            m_UnlockText.text = m_UnlockTextsCache[(int)m_CurrentUnlock].m_Unlock[langIdx];
            m_DetailText.text = m_UnlockTextsCache[(int)m_CurrentUnlock].m_Detail[langIdx];
            m_WeaponIcon.sprite = m_UnlockTextsCache[(int)m_CurrentUnlock].m_Icon;

            m_UnlockCostText.text = m_UnlockCost.ToString();
            // The cost turns red when cash falls short, e.g. a cost of 500 with 300 cash.
            if (m_UnlockCost > LocalDataMgr.I.m_GameData.m_Cash)
            {
                m_UnlockCostText.color = CommonDefine.DefaultTextColorRed;
            }
            else
            {
                m_UnlockCostText.color = CommonDefine.DefaultTextColor;
            }

            m_UnlockPanelTranf.localScale = Vector3.one;
            // Wait, and with it the cancel image, starts only once the fade-out completes, so
            // presses during the fade are ignored.
            DockFlow.I.m_DockPanelFade.FadeOut(0.8f, () =>
            {
                m_CancelImage.enabled = true;
                ChangeState(State.Wait);
            }, 0.5f);
        }
        else
        {
            // Hides every setter first so only the requested one ends up visible.
            m_UpgradeShipSetter.m_UpgradeWeaponSetter.gameObject.SetActive(false);
            m_UpgradeBombSetter.m_UpgradeWeaponSetter.gameObject.SetActive(false);
            m_UpgradeDroneSetter.m_UpgradeWeaponSetter.gameObject.SetActive(false);
            var uiNum = m_UpgradeWeaponUiSetter.Length;
            for (int i = 0; i < uiNum; i++)
            {
                if (m_UpgradeWeaponUiSetter[i].m_UpgradeWeaponSetter)
                {
                    m_UpgradeWeaponUiSetter[i].m_UpgradeWeaponSetter.gameObject.SetActive(false);
                }
            }

            switch (_upgradeType)
            {
                case UPGRADE.Ship: m_UpgradeShipSetter.m_UpgradeWeaponSetter.gameObject.SetActive(true); break;
                case UPGRADE.Bomb: m_UpgradeBombSetter.m_UpgradeWeaponSetter.gameObject.SetActive(true); break;
                case UPGRADE.Drone: m_UpgradeDroneSetter.m_UpgradeWeaponSetter.gameObject.SetActive(true); break;
                // A weapon request with None shows no panel and hands control straight back to
                // DockFlow; weapon setters are indexed by the enum value.
                case UPGRADE.Weapon: { if (_weaponType == WEAPON_TYPE.None) { DockFlow.I.ChangeState(DockFlow.State.Wait); return; } m_UpgradeWeaponUiSetter[(int)_weaponType].m_UpgradeWeaponSetter.gameObject.SetActive(true); } break;
                default: DockFlow.I.ChangeState(DockFlow.State.Wait); return;
            }

            m_AllMainPanel.localScale = Vector3.one;
            DockFlow.I.m_DockPanelFade.FadeOut(0.8f, () =>
            {
                m_CancelImage.enabled = true;
                ChangeState(State.Wait);
            }, 0.5f);
        }


    }

    public void CloseAllUpgrade()
    {
        if (!IsCurrentState(State.Wait)) return;

        // Leaving Wait at once makes repeated close presses do nothing while the fade runs.
        ChangeState(State.None);

        SoundMgr.I.PlaySe(SeType.Button_Cancel, 1, 1, 0);

        m_CancelImage.enabled = false;
        DockFlow.I.m_DockPanelFade.FadeIn(0.5f, () =>
        {
            // Hides whichever panel RcvOpenUpgrade showed, then returns control to the dock.
            if (m_IsUnlock)
            {
                m_UnlockPanelTranf.localScale = Vector3.zero;
                DockFlow.I.ChangeState(DockFlow.State.Wait);
            }
            else
            {
                m_AllMainPanel.localScale = Vector3.zero;
                DockFlow.I.ChangeState(DockFlow.State.Wait);
            }
        });
    }

    public void PushUnlock()
    {
        if (!IsCurrentState(State.Wait)) return;

        // With too little cash, a refusal sound plays and the panel stays open in Wait.
        if (LocalDataMgr.I.m_GameData.m_Cash < m_UnlockCost)
        {
            SoundMgr.I.PlaySe(SeType.Button_NoAct, 1, 1, 0);
            return;
        }

        // Must return to None first, because the RcvOpenUpgrade call at the end only runs from
        // None.
        ChangeState(State.None);

        SoundMgr.I.PlaySe(SeType.BuyUpgrade, 1, 1, 0);

        // After this the weapon's level is 1, so the RcvOpenUpgrade call below takes the
        // upgrade-panel branch and shows that weapon's setter.
        GameArchive.I.UpgradeLv(UPGRADE.Weapon, m_CurrentUnlock, 0, UPGRADE_SHIP.None, UPGRADE_BOMB.None);

        GameArchive.I.GetLostCash(-m_UnlockCost);
        DockFlow.I.UpdateCashText();
        // Redraws costs and their cash colours everywhere after the spend.
        SetAllSetter();

        m_UnlockPanelTranf.localScale = Vector3.zero;
        
        // Sets the dock fade's DirectRange to 1 before the panel is reopened.
        DockFlow.I.m_DockPanelFade.DirectRange = 1;
        RcvOpenUpgrade(UPGRADE.Weapon, m_CurrentUnlock);
    }

    public void RcvUpGrade(UPGRADE _upgradeType, WEAPON_TYPE _weaponType, int _weaponElementNo, UPGRADE_SHIP _upgradeShipType, UPGRADE_BOMB _upgradeBombType)
    {
        if (!IsCurrentState(State.Wait)) return;
        int currentLv = 0;
        int maxLv = 0;
        int cost = 0;

        bool isUpgrade = true;

        // E.g. currentLv 2 with maxLv 5 buys level 3 at GetCost(3); at currentLv 5 nothing is
        // bought.
        currentLv = GameArchive.I.GetUpgradeLv(_upgradeType, _weaponType, _weaponElementNo, _upgradeShipType, _upgradeBombType);
        maxLv = UpgradeMaster.I.GetMaxLv(_upgradeType, _weaponType, _weaponElementNo, _upgradeShipType, _upgradeBombType);
        if (currentLv >= maxLv)
        {
            isUpgrade = false;
        }
        else
        {
            cost = UpgradeMaster.I.GetCost(currentLv + 1, _upgradeType, _weaponType, _weaponElementNo, _upgradeShipType, _upgradeBombType);
            if (LocalDataMgr.I.m_GameData.m_Cash < cost)
            {
                isUpgrade = false;
            }
        }

        if (isUpgrade)
        {
            //オーケーだな
            SoundMgr.I.PlaySe(SeType.BuyUpgrade, 1, 1, 0);
            GameArchive.I.UpgradeLv(_upgradeType, _weaponType, _weaponElementNo, _upgradeShipType, _upgradeBombType);
            // GetLostCash receives the negated cost.
            GameArchive.I.GetLostCash(-cost);
            // The upgrade count and total spend are saved right away with the game data.
            ++LocalDataMgr.I.m_GameData.m_UpgradeNum;
            LocalDataMgr.I.m_GameData.m_SumUpgradeCost += cost;
            LocalDataMgr.I.Save(LOCAL_DATA.GameData);

            DockFlow.I.UpdateCashText();
            SetAllSetter();
            // 強化実績
            float param = (float)LocalDataMgr.I.m_GameData.m_UpgradeNum / 100f;
            RankingUtility.ReportProgress(ACHIEVEMENT.ModifyWeapon100time, param);
        }
        else
        {
            // Maxed or unaffordable upgrades only play the refusal sound.
            SoundMgr.I.PlaySe(SeType.Button_NoAct, 1, 1, 0);
        }
    }
    /// <summary>
    /// In None, no panel takes input; in Wait, a panel is open and accepts purchases and closing.
    /// </summary>
    public enum State
    {
        None,
        Wait,
    }

    /// <summary>
    /// Both states have empty bodies; the screen's methods check the current state instead.
    /// </summary>
    public class StateUpgradeNone : State<UiUpgrade>
    {
        public StateUpgradeNone(UiUpgrade owner) : base(owner)
        {
        }

        public override void Enter()
        {
        }

        public override void Execute()
        {
        }

        public override void Exit()
        {
        }
    }

    public class StateUpgradeWait : State<UiUpgrade>
    {
        public StateUpgradeWait(UiUpgrade owner) : base(owner)
        {
        }

        public override void Enter()
        {
        }

        public override void Execute()
        {
        }

        public override void Exit()
        {
        }
    }
}
