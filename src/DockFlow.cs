/*
 * Runs the dock scene as a singleton state machine. Start builds the state list and colours the
 * weapon, bullet and base art from the saved palette. It fills the cash, highscore and ship-name
 * text, sets up the rental garages, picks one of three BGM tracks and shows or hides the gift. It
 * then enters Wait, or Tutorial if the dock tutorial flag is unset. The public Rcv/Push entry
 * points, called by triggers and UI in the scene, act only while the machine is in Wait, so only
 * one panel or departure can start at a time. Wait turns touch input on when entered and off when
 * left, so every move out of Wait locks input. Garages call UpdateRandomShip and UpdateShipName
 * after the chosen ship type changes, to redraw the rental display.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DockFlow : StateObjectBase<DockFlow, DockFlow.State>
{
    /// <summary>
    /// Set by the first instance's Awake; garages, sensors, gates and the gift reach the flow
    /// through it.
    /// </summary>
    public static DockFlow I { get; private set; }

    [SerializeField] private Text       m_CashText          = null;
    [SerializeField] private Text       m_HighscoreText     = null;

    [SerializeField] private Material m_WeaponMaterial      = null;
    [SerializeField] private Material m_BulletMaterial      = null;

    [SerializeField] private SpriteRenderer m_DockBaseSpriteR= null;

    [SerializeField] private MultiTouchReciever m_Touch      = null;  
    [SerializeField] private TouchController    m_LeftTouch  = null;
    [SerializeField] private TouchController    m_RightTouch = null;

    public Fade         m_DockPanelFade     = null;

    [SerializeField] private Text               m_ShipNameTextMesh  = null;
    [SerializeField] private DockGarage m_RentalGarage = null;
    [SerializeField] private DockGarage[] m_SelectRentalGarage = null;

    // ---------------------------------------------------------------------

    private void Awake()
    {
        if (I != null)
        {
            Destroy(gameObject);
            return;
        }

        I = this;
    }
    
    private void Start()
    {
        // Resets the time scale to normal speed on entering the scene.
        SelnobexTime.SetTimeScale(1f);

        // ステートリスト作成
        this.stateList.Add(new StateDockNone(this));
        // States are added in the same order as the State enum's members, None through WatchAd.
        this.stateList.Add(new StateDockInit(this));
        this.stateList.Add(new StateDockWait(this));
        this.stateList.Add(new StateDockUpGrade(this));
        this.stateList.Add(new StateDockGoOut(this));
        this.stateList.Add(new StateDockSetting(this));
        this.stateList.Add(new StateDockRandomSupport(this));
        this.stateList.Add(new StateDockTutorial(this));
        this.stateList.Add(new StateDockWatchAd(this));

        this.stateMachine = new StateMachine<DockFlow>();

        // Weapon and bullet materials share the palette's player colour, and the base sprite takes
        // its ground colour. All three are looked up by the saved palette number.
        m_WeaponMaterial.color  = GameArchive.I.m_PaletteArray[LocalDataMgr.I.m_GameData.m_CurrentPaletteNo].m_PlayerColor;
        m_BulletMaterial.color  = GameArchive.I.m_PaletteArray[LocalDataMgr.I.m_GameData.m_CurrentPaletteNo].m_PlayerColor;
        m_DockBaseSpriteR.color = GameArchive.I.m_PaletteArray[LocalDataMgr.I.m_GameData.m_CurrentPaletteNo].m_GroundColor;
        m_HighscoreText.text    = LocalDataMgr.I.m_RankingData.NewHighscore.ToString();

        // With a ship already chosen, the name is shown and every garage is hidden;
        // UpdateRandomShip below repeats this and then mounts the ship.
        if (GameArchive.I.CurrentShipType != SHIP_TYPE.None) {
            this.UpdateShipName();
            m_RentalGarage.DeleteGarage();
            for (int i = 0; i < m_SelectRentalGarage.Length; i++) {
                m_SelectRentalGarage[i].DeleteGarage();
            }
        }
        UpdateRandomShip();

        UpdateCashText();

        // Range with int arguments excludes the upper bound, so 0, 1 and 2 each pick one track.
        // Default shares case 0's track.
        switch(UnityEngine.Random.Range(0, 3))
        {
            default:
            case 0:
                SoundMgr.I.PlayBgm(BgmType.InDock01, 1f);
                break;
            case 1:
                SoundMgr.I.PlayBgm(BgmType.InDock02, 1f);
                break;
            case 2:
                SoundMgr.I.PlayBgm(BgmType.InDock03, 1f);
                break;
        }

        // The gift is shown with CommonDefine.GIFT_VALUE only while the saved flag says one is
        // pending.
        if (LocalDataMgr.I.m_GameData.m_HaveGift) {
            GiftObj.I.SetGift(true, CommonDefine.GIFT_VALUE);
        } else {
            GiftObj.I.SetGift(false, 0);
        }

        // The flow stays in Tutorial until the saved dock-tutorial flag is set.
        if (LocalDataMgr.I.m_TutorialData.m_TutoDock) {
            this.ChangeState(State.Wait);
        } else {
            this.ChangeState(State.Tutorial);
        }
    }

    public void UpdateCashText()
    {
        m_CashText.text = LocalDataMgr.I.m_GameData.m_Cash.ToString();
    }

    /// <summary>
    /// With a chosen ship, all garages are hidden and that ship is built onto the player through
    /// the rental garage. Otherwise the rental garage becomes the random garage (ship 0), and the
    /// select garages show a saved or freshly drawn set of ship numbers.
    /// </summary>
    public void UpdateRandomShip()
    {
        this.UpdateShipName();
        if (GameArchive.I.CurrentShipType != SHIP_TYPE.None) {
            m_RentalGarage.DeleteGarage();
            for (int i = 0; i < m_SelectRentalGarage.Length; i++) {
                m_SelectRentalGarage[i].DeleteGarage();
            }
            m_RentalGarage.SetShipTypeForPlayerShip(GameArchive.I.CurrentShipType);
        } else {
            m_RentalGarage.SetGarage(0);

            int[] currentShipNums = LocalDataMgr.I.m_GameData.m_CurrentRentalShipNo;
            bool isNew = false;
            // A null or empty saved array both mean a new set must be drawn.
            if (currentShipNums == null) {
                isNew = true;
            } else {
                if (currentShipNums.Length < 1) {
                    isNew = true;
                }
            }
            
            if (isNew) {
                // Slot count is the smaller of the unlock level and SELECT_RENTAL_NUM; for
                // example, unlock level 2 with a limit of 3 gives two slots.
                if (LocalDataMgr.I.m_GameData.m_ShipUnlockLv < CommonDefine.SELECT_RENTAL_NUM) {
                    currentShipNums = new int[LocalDataMgr.I.m_GameData.m_ShipUnlockLv];
                } else {
                    currentShipNums = new int[CommonDefine.SELECT_RENTAL_NUM];
                }
                int maxNum = LocalDataMgr.I.m_GameData.m_ShipUnlockLv;

                // The pool holds 1..unlock level, and each draw removes its pick so no two slots
                // repeat. Example: level 4 gives {1,2,3,4}; drawing 3 leaves {1,2,4}.
                List<int> useList = new List<int>();
                for (int i = 1; i <= maxNum; i++) {
                    useList.Add(i);
                }

                for (int i = 0; i < currentShipNums.Length; i++) {
                    // When there are more slots than select garages, the loop stops early; later
                    // array entries stay 0 and are still saved.
                    if (i >= m_SelectRentalGarage.Length) {
                        break;
                    }

                    int setNum = useList[UnityEngine.Random.Range(0, useList.Count)];
                    m_SelectRentalGarage[i].SetGarage(setNum);
                    currentShipNums[i] = setNum;
                    useList.Remove(setNum);
                }
                
                // Saving keeps the same selection across scene loads, since this method redraws
                // only when the saved array is null or empty.
                LocalDataMgr.I.m_GameData.m_CurrentRentalShipNo = currentShipNums;
                LocalDataMgr.I.Save(LOCAL_DATA.GameData);
            } else {                
                // Reuses the saved ship numbers, one per select garage.
                for (int i = 0; i < currentShipNums.Length; i++) {
                    m_SelectRentalGarage[i].SetGarage(currentShipNums[i]);
                }
            }
        }
    }

    /// <summary>
    /// Appends " x" and the remaining rental runs only when more than one remains; for example,
    /// remain 2 shows the name followed by " x2". The text is empty when no ship is chosen.
    /// </summary>
    public void UpdateShipName()
    {
        if (GameArchive.I.CurrentShipType != SHIP_TYPE.None) {
            int remain = LocalDataMgr.I.m_GameData.m_RentalShipRemain;
            if (remain > 1) {
                m_ShipNameTextMesh.text = CommonDefine.GetShipTypeName(GameArchive.I.CurrentShipType) + " x" + remain;
            } else {
                m_ShipNameTextMesh.text = CommonDefine.GetShipTypeName(GameArchive.I.CurrentShipType);
            }
        } else {
            m_ShipNameTextMesh.text = string.Empty;
        }
    }

    public void DeleteGarage()
    {
        m_RentalGarage.DeleteGarage();
        for (int i = 0; i < m_SelectRentalGarage.Length; i++) {
            m_SelectRentalGarage[i].DeleteGarage();
        }
    }

    /// <summary>
    /// Switching to UpGrade before opening the upgrade UI leaves Wait, which locks touch, and makes
    /// further sensor hits return early.
    /// </summary>
    public void RcvDockObjSensor(UPGRADE _upgradeType, WEAPON_TYPE _weaponType)
    {
        if (!this.IsCurrentState(State.Wait)) {
            return;
        }

        this.ChangeState(State.UpGrade);
        UiUpgrade.I.RcvOpenUpgrade(_upgradeType, _weaponType);
    }

    public void RcvRandomSupport()
    {
        if (!this.IsCurrentState(State.Wait)) {
            return;
        }

        // The random-support panel opens only when no support is held; otherwise the no-action
        // sound plays and the flow stays in Wait.
        if (GameArchive.I.CurrentSupport == RANDOM_SUPPORT.None) {
            this.ChangeState(State.RandomSupport);
            UiRandomSupport.I.OpenPanel();
        } else {
            SoundMgr.I.PlaySe(SeType.Button_NoAct);
        }
    }

    public void RcvSetting()
    {
        if (!this.IsCurrentState(State.Wait)) {
            return;
        }

        this.ChangeState(State.Setting);
    }

    /// <summary>
    /// Leaderboard and achievement screens are shown without leaving Wait.
    /// </summary>
    public void PushRanking()
    {
        if (!this.IsCurrentState(State.Wait)) {
            return;
        }

        RankingUtility.ShowLeaderboardUI();
    }

    public void PushAchievement()
    {
        if (!this.IsCurrentState(State.Wait)) {
            return;
        }

        RankingUtility.ShowAchievementsUI();
    }

    /// <summary>
    /// Called by the warp hole and the Voyage and Terra gates after they have set the mode and
    /// difficulty.
    /// </summary>
    public void RcvGoOut()
    {
        if (!this.IsCurrentState(State.Wait)) {
            return;
        }

        this.ChangeState(State.GoOut);
    }

    // ------------------------------------------------------

    public class StateDockNone : State<DockFlow>
    {
        public StateDockNone(DockFlow owner) : base(owner)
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

    public class StateDockInit : State<DockFlow>
    {
        public StateDockInit(DockFlow owner) : base(owner)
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

    public class StateDockWait : State<DockFlow>
    {
        public StateDockWait(DockFlow owner) : base(owner)
        {
        }

        public override void Enter()
        {
            // Passes false to TouchCantOnOff on entering Wait; Exit passes true.
            Owner.m_Touch.TouchCantOnOff(false);
        }

        public override void Execute()
        {
        }

        public override void Exit()
        {
            Owner.m_Touch.TouchCantOnOff(true);
            // Releasing both touch controllers keeps a touch held on leaving Wait from carrying
            // into the next state.
            Owner.m_LeftTouch.ReleaseTouch();
            Owner.m_RightTouch.ReleaseTouch();
        }
    }

    public class StateDockUpGrade : State<DockFlow>
    {
        public StateDockUpGrade(DockFlow owner) : base (owner)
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

    public class StateDockGoOut : State<DockFlow>
    {
        public StateDockGoOut(DockFlow owner) : base (owner)
        {
        }

        public override void Enter()
        {
            // The BGM fades over 2 seconds while the scene change is given 1 second.
            SoundMgr.I.StopBgm(2f);

            SceneSelecter.I.ChangeScene(SCENE.Main, 1f);
        }

        public override void Execute()
        {
        }

        public override void Exit()
        {
        }
    }

    public class StateDockSetting : State<DockFlow>
    {
        public StateDockSetting(DockFlow owner) : base (owner)
        {
        }

        public override void Enter()
        {
            SettingUI.I.OpenSettingPanel();  
        }

        public override void Execute()
        {
        }

        public override void Exit()
        {
        }
    }

    public class StateDockRandomSupport : State<DockFlow>
    {
        public StateDockRandomSupport(DockFlow owner) : base (owner)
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

    public class StateDockTutorial : State<DockFlow>
    {
        public StateDockTutorial(DockFlow owner) : base (owner)
        {
        }

        public override void Enter()
        {
        }

        public override void Execute()
        {
            // Execute runs every tick, so the tutorial panel is reopened whenever UiTutoDock is
            // back at None. No code in this class leaves Tutorial.
            if (UiTutoDock.I.IsCurrentState(UiTutoDock.State.None)) {
                UiTutoDock.I.OpenPanel();
            }
        }

        public override void Exit()
        {
        }
    }

    public class StateDockWatchAd : State<DockFlow>
    {
        /// <summary>
        /// GiftObj enters this state while its rewarded ad plays and returns to Wait afterwards.
        /// </summary>
        public StateDockWatchAd(DockFlow owner) : base (owner)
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

    // ---------------
    // StateList
    public enum State
    {
        None,
        Init,
        Wait,
        UpGrade,
        GoOut,
        Setting,
        RandomSupport,
        Tutorial,
        WatchAd,
    }
}
