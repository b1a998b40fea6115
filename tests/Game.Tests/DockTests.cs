/*
 * Each test drives the game into the Dock with StartInDock, which can take a lambda that edits the
 * loaded data first, then acts only through engine steps, host commands and Tap calls named
 * "object.method" or "path/object.method". Time passes only when Engine.Step or Engine.Run is
 * called, so the Wait calls are what let panels open and close and scenes load. Assertions use the
 * live managers for what the game computed and Saved<T> for what reached the files. A run is
 * reached by flying into an exit and waiting for Scene_Main.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;
using static TestGame;

/// <summary>
/// Scene_Dock's jobs, played through the host: the ship flies into the Dock's objects (placed as in
/// host/SceneDock.cs), buttons are taps, and the checks read what the game computed and saved.
/// </summary>
public class DockTests
{
    // Where host/SceneDock.cs puts things
    static readonly Vector2 ShipSensor = new Vector2(-17.5f, 10f);
    /// <summary>
    /// Upgrade sensors lie on the row y = 10 and garages, exits, support and gift on the row y =
    /// -10. Home moves the ship back to (0, 0), away from both rows.
    /// </summary>
    static readonly Vector2 BombSensor = new Vector2(-15f, 10f);
    static readonly Vector2 DroneSensor = new Vector2(-12.5f, 10f);
    static readonly Vector2 DubbleShotSensor = new Vector2(-7.5f, 10f);
    /// <summary>
    /// Renting here costs 100, the price that AGarageTooDearRentsNothing relies on.
    /// </summary>
    static readonly Vector2 RandomGarage = new Vector2(-17.5f, -10f);
    static readonly Vector2 Garage1 = new Vector2(-14f, -10f);
    static readonly Vector2 SpaceTruckerWarp = new Vector2(-3.5f, -10f);
    static readonly Vector2 Terra = new Vector2(0f, -10f);
    static readonly Vector2 AceWarp = new Vector2(7f, -10f);
    static readonly Vector2 Voyage = new Vector2(10.5f, -10f);
    static readonly Vector2 Support = new Vector2(14f, -10f);
    static readonly Vector2 Gift = new Vector2(17.5f, -10f);

    // The ship flies into whatever lies at pos (the engine's trigger fires), or back to the middle of the Dock
    static void Fly(Vector2 pos)
    {
        // The ship is placed directly, with z at 0, so there is no flight path. The single Step is
        // the frame in which the engine sees the overlap and fires the trigger.
        PlayerControlerDock.I.GetPlayerTransf.position = new Vector3(pos.x, pos.y, 0f);
        Engine.Step();
    }

    static void Home() { Fly(Vector2.zero); }

    /// <summary>
    /// Runs the engine for that much game time.
    /// </summary>
    static void Wait(float seconds) { Engine.Run(seconds); }

    /// <summary>
    /// Reads the named file again, so a passing check proves the value was written and is not only
    /// held in memory.
    /// </summary>
    static T Saved<T>(string file) { return LocalSaveData.LoadLocalData<T>(true, file); }

    static int Cash { get { return LocalDataMgr.I.m_GameData.m_Cash; } }

    // The first visit: the Dock tutorial
    [Fact]
    public void FirstVisitShowsTheDockTutorialAndOkSavesIt()
    {
        NewGame();
        // Engine time is capped at 10 s. The test then leaves the run at once instead of finishing
        // it.
        TestGame.WaitUntil(() => TestGame.Scene == "Scene_Main", 10f);   // the first run is the tutorial flight
        SceneSelecter.I.ChangeScene(SCENE.Dock);                          // as quitting that run does
        // Both parts are needed: the tutorial UI must exist and must have reached its Dock state
        // before OK can be tapped.
        TestGame.WaitUntil(() => UiTutoDock.I != null && UiTutoDock.I.IsCurrentState(UiTutoDock.State.Dock), 10f);
        Assert.True(DockFlow.I.IsCurrentState(DockFlow.State.Tutorial));
        Assert.Contains("TutoDockText: Welcome to the Dock", Host.Show());

        // OK both moves DockFlow on to Wait and writes TUTORIAL_DATA; the saved file is checked,
        // not the flag in memory.
        Tap("UiTutoDock.PushOk");
        Assert.True(DockFlow.I.IsCurrentState(DockFlow.State.Wait));
        Assert.True(Saved<TutorialData>("TUTORIAL_DATA").m_TutoDock);
        Assert.Contains("FirstRecommendText: Let's upgrade!", Host.Show());
    }

    // Flying and turning
    [Fact]
    public void TheShipFliesWithTheLeftStickAndStaysInsideTheDock()
    {
        StartInDock();
        Transform ship = PlayerControlerDock.I.GetPlayerTransf;
        // x = 180 lies in the left half of the 720-wide screen, the half for the moving stick.
        // Screen y grows upwards, so 740 is 100 px above the touch.
        Host.Command("touch 180 640");
        Host.Command("move 180 740");                                     // stick full up: 5 units a second
        Wait(1f);
        Host.Command("release");
        // 1 s at 5 units a second gives y near 5; the range allows for frame rounding.
        Assert.InRange(ship.position.y, 4.5f, 5.5f);
        Assert.Equal(0f, ship.position.x, 3);

        Wait(1f);                                                         // released: it stays
        Assert.InRange(ship.position.y, 4.5f, 5.5f);

        Host.Command("touch 180 640");
        // 100 px to the left is full deflection. Six seconds at 5 units a second would be 30
        // units, but the edge stops x at -20.
        Host.Command("move 80 640");                                      // full left for 6 s: stopped by the Dock's edge
        Wait(6f);
        Assert.Equal(-20f, ship.position.x, 3);

        Host.Command("release");
        Host.Command("touch 540 640");                                    // the right half: the stick that turns the ship
        Host.Command("move 640 640");
        Transform turn = Get<Transform>(PlayerControlerDock.I, "m_PlayerRotateTransf");
        // The turn follows the direction from where the finger went down: right gives 270 and,
        // below, straight down gives 180. So z counts anticlockwise from up.
        Assert.Equal(270f, turn.eulerAngles.z, 1);
        Assert.Equal(-20f, ship.position.x, 3);

        // a second finger that got no stick (the right one is held) neither turns the ship nor lets go of the stick
        Touch held = Finger(0, TouchPhase.Stationary, 640, 640);
        // The new finger lands in the right half while that stick is held, so there is no free
        // stick for it.
        Fingers(held, Finger(1, TouchPhase.Began, 600, 1000));
        Fingers(held, Finger(1, TouchPhase.Moved, 540, 740));
        Assert.Equal(270f, turn.eulerAngles.z, 1);
        Fingers(held, Finger(1, TouchPhase.Ended, 540, 740));
        // Finger 1 has lifted. Finger 0 now points straight down from its start (540, 640), and
        // the turn becomes 180, which shows it still holds the stick.
        Fingers(Finger(0, TouchPhase.Moved, 540, 540));
        Assert.Equal(180f, turn.eulerAngles.z, 1);

        // a finger the system cancels lets go of its stick: the next finger on that side takes it
        Fingers(Finger(0, TouchPhase.Canceled, 540, 540));
        // The same start point as before, so moving 100 px right must give 270 again, now through
        // finger 2.
        Fingers(Finger(2, TouchPhase.Began, 540, 640));
        Fingers(Finger(2, TouchPhase.Moved, 640, 640));
        Assert.Equal(270f, turn.eulerAngles.z, 1);
        // An empty call steps one frame with no finger down.
        Fingers();
    }

    // One frame with these fingers on the screen; positions in pixels of a 720x1280 screen, as the start's touches
    static void Fingers(params Touch[] touches)
    {
        // The touches are set before the step, so that frame's input sees exactly these fingers.
        Engine.SetTouches(touches);
        Engine.Step();
    }

    static Touch Finger(int id, TouchPhase phase, float x, float y)
    {
        // Scales 720x1280 coordinates to the real screen. With a 1080-wide screen, for example, x
        // = 540 becomes 810.
        return new Touch { fingerId = id, phase = phase, position = new Vector2(x * Screen.width / 720f, y * Screen.height / 1280f) };
    }

    // Upgrades
    [Fact]
    public void AnUpgradeRaisesTheLevelOfItsRowForItsCost_TheNextRunHasIt()
    {
        StartInDock();
        // Level 1 is the first purchase of the bomb's range row. The check makes sure the starting
        // 3000 can pay for it.
        int cost = UpgradeMaster.I.GetCost(1, UPGRADE.Bomb, WEAPON_TYPE.None, 0, UPGRADE_SHIP.None, UPGRADE_BOMB.Range);
        Assert.True(cost > 0 && cost <= Cash);
        Fly(BombSensor);
        Assert.True(DockFlow.I.IsCurrentState(DockFlow.State.UpGrade));
        Wait(1f);
        Assert.True(UiUpgrade.I.IsCurrentState(UiUpgrade.State.Wait));

        // The path picks the button under the BombRange row; a bare "UpgradeButton" would not say
        // which row.
        Tap("BombRange/UpgradeButton.PushedUpgrade");                     // the bomb panel's second row
        Assert.Equal(1, LocalDataMgr.I.m_UpgradeData.BombRangeLv);
        // Only the tapped row rises; damage stays at 0.
        Assert.Equal(0, LocalDataMgr.I.m_UpgradeData.BombDamageLv);
        Assert.Equal(3000 - cost, Cash);
        Assert.Equal(1, Saved<UpgradeData>("UPGRADE_DATA").BombRangeLv);
        Assert.Equal(3000 - cost, Saved<GameData>("GAME_DATA").m_Cash);
        // The purchase counter rises by one for each upgrade bought.
        Assert.Equal(1, LocalDataMgr.I.m_GameData.m_UpgradeNum);

        Tap("UiUpgrade.CloseAllUpgrade");
        Wait(1f);
        Assert.True(DockFlow.I.IsCurrentState(DockFlow.State.Wait));

        Home();
        Fly(DroneSensor);
        Wait(1f);
        Tap("Drone2/UpgradeButton.PushedUpgrade");                        // the drone panel's third row: slots
        Assert.Equal(1, Saved<UpgradeData>("UPGRADE_DATA").DroneSlot);
        Tap("UiUpgrade.CloseAllUpgrade");
        Wait(1f);

        // the next run has two drone buttons, and each launches its drone
        Home();
        Fly(SpaceTruckerWarp);
        TestGame.WaitUntil(() => OnMain() && MainFlow.I.IsGaming, 20f);
        Tap("DroneButton(Clone)/DroneButton.PushDroneButton");
        // "#2" picks the second clone with the same name, so each button is pressed once.
        Tap("DroneButton(Clone)#2/DroneButton.PushDroneButton");
        Assert.Equal(2, StageMgr.I.m_WeaponParent.GetComponentsInChildren<DroneData>().Length);
    }

    [Fact]
    public void TooLittleCashUpgradesNothing()
    {
        // With only 10 cash, the ship panel's upgrade has to fail.
        StartInDock(d => d.m_GameData.m_Cash = 10);
        Fly(ShipSensor);
        Wait(1f);
        Tap("UpgradeButton.PushedUpgrade");
        // Nothing is raised and nothing is spent: RemainLv stays 0 and cash stays 10.
        Assert.Equal(0, LocalDataMgr.I.m_UpgradeData.RemainLv);
        Assert.Equal(10, Cash);
    }

    // Unlocking a weapon
    [Fact]
    public void ALockedWeaponOpensTheUnlockPanelAndIsUnlockedForItsCost()
    {
        StartInDock();
        // The level-1 cost of a locked weapon is the unlock price, the number the panel must show.
        int cost = UpgradeMaster.I.GetCost(1, UPGRADE.Weapon, WEAPON_TYPE.DubbleShot, 0);
        Fly(DubbleShotSensor);
        Wait(1f);
        Assert.Contains("UnlockCost: " + cost, Host.Show());

        Tap("UiUpgrade.PushUnlock");
        // Unlocking sets the weapon's appearance-rate level to 1, in the saved file as well.
        Assert.Equal(1, Saved<UpgradeData>("UPGRADE_DATA").m_DoubleShotData.AppearanceRateLv);
        Assert.Equal(3000 - cost, Saved<GameData>("GAME_DATA").m_Cash);
        // After a second the same panel shows the weapon's upgrade rows in place of the unlock.
        Wait(1f);                                                         // now its upgrade panel
        Assert.Contains("DubbleShot damage", Host.Show());

        Tap("UiUpgrade.CloseAllUpgrade");
        Wait(1f);
        Assert.True(DockFlow.I.IsCurrentState(DockFlow.State.Wait));
    }

    // Renting a ship
    [Fact]
    public void AGarageRentsItsShipAndTheNextRunFliesIt()
    {
        StartInDock();
        // There is no tap: entering the garage rents at once, and both the cash and the
        // PlayerPrefs ship type change.
        Fly(Garage1);                                                     // unlock level 1: the select garage holds ship 1
        Assert.Equal(3000 - CommonDefine.GetShipValue(SHIP_TYPE.Single), Saved<GameData>("GAME_DATA").m_Cash);
        Assert.Equal((int)SHIP_TYPE.Single, PlayerPrefs.GetInt("SHIP_TYPE"));
        int remain = LocalDataMgr.I.m_GameData.m_RentalShipRemain;
        // The rent count starts at 2 or 3, so only the range is fixed.
        Assert.InRange(remain, 2, 3);
        Assert.Contains("ShipName: " + CommonDefine.GetShipTypeName(SHIP_TYPE.Single), Host.Show());

        Home();
        Fly(SpaceTruckerWarp);
        TestGame.WaitUntil(() => TestGame.Scene == "Scene_Main" && MainFlow.I != null, 10f);
        Wait(1f);
        Assert.Equal(SHIP_TYPE.Single, GameArchive.I.CurrentShipType);
        // Starting a run uses up one rent, and the file shows it.
        Assert.Equal(remain - 1, Saved<GameData>("GAME_DATA").m_RentalShipRemain);
    }

    [Fact]
    public void AGarageTooDearRentsNothing()
    {
        StartInDock(d => d.m_GameData.m_Cash = 50);
        Fly(RandomGarage);                                                // 100
        // 100 is more than 50, so neither the cash nor the ship changes.
        Assert.Equal(50, Cash);
        Assert.Equal(SHIP_TYPE.None, GameArchive.I.CurrentShipType);
    }

    // The gift
    [Fact]
    public void AfterEnoughPlayTheGiftPaysItsCash()
    {
        StartInDock();
        Assert.DoesNotContain("GiftCash", Host.Show());
        // 801 s of play, counted at a run's end. ResetGameTimer turns it into the gift flag that
        // the saved file shows.
        GameArchive.I.m_GamingTimer = 801f;                               // what a run's end counts
        GameArchive.I.ResetGameTimer();
        Assert.True(Saved<GameData>("GAME_DATA").m_HaveGift);
        // The Dock is loaded again, so that it reads the flag and shows the gift.
        SceneSelecter.I.ChangeScene(SCENE.Dock);
        Wait(2.5f);
        WaitInDock();
        Assert.Contains("GiftCash: x3000", Host.Show());

        Fly(Gift);
        Wait(1f);
        GameData saved = Saved<GameData>("GAME_DATA");
        // The starting 3000 plus the shown x3000 gives 6000. The flag is cleared and the counter
        // goes to 1 in the same save.
        Assert.Equal(6000, saved.m_Cash);
        Assert.False(saved.m_HaveGift);
        Assert.Equal(1, saved.m_CountGift);
        Assert.True(DockFlow.I.IsCurrentState(DockFlow.State.Wait));
    }

    // The random support
    [Fact]
    public void TheRandomSupportIsGivenForAVideoOnceAndTheNextRunUsesIt()
    {
        StartInDock();
        Fly(Support);
        Wait(1f);
        Assert.True(UiRandomSupport.I.IsCurrentState(UiRandomSupport.State.Wait));
        Assert.Contains("WatchButton: WATCH VIDEO", Host.Show());
        Tap("UiRandomSupport.PushWatch");                                 // on the second start in this process: its own AdMobReward hears the ad
        Wait(0.5f);
        RANDOM_SUPPORT support = GameArchive.I.CurrentSupport;
        Assert.NotEqual(RANDOM_SUPPORT.None, support);
        // The support drawn is kept in PlayerPrefs as its number, so the next run can read it.
        Assert.Equal((int)support, PlayerPrefs.GetInt("RANDOM_SUPPORT"));
        Tap("UiRandomSupport.ClosePanel");
        Wait(1f);
        Assert.True(DockFlow.I.IsCurrentState(DockFlow.State.Wait));

        Home();
        Fly(Support);                                                     // held already: not offered again
        Wait(1f);
        Assert.True(DockFlow.I.IsCurrentState(DockFlow.State.Wait));
        Assert.True(UiRandomSupport.I.IsCurrentState(UiRandomSupport.State.None));

        Home();
        Fly(SpaceTruckerWarp);
        TestGame.WaitUntil(() => TestGame.Scene == "Scene_Main" && MainFlow.I != null, 10f);
        Wait(1f);
        Assert.Equal(RANDOM_SUPPORT.None, GameArchive.I.CurrentSupport);   // applied to that run, then spent
        Assert.Equal(0, PlayerPrefs.GetInt("RANDOM_SUPPORT"));
    }

    [Fact]
    public void ASuperDroneSupportNamesItselfInTheDockAndInTheNextRun()
    {
        // The lambda ignores the data argument and sets the support before the Dock reads it.
        StartInDock(d => GameArchive.I.SetRandomSupport((int)RANDOM_SUPPORT.SuperDrone));   // drawn on an earlier visit
        // The private text field is read directly, since only its text is checked.
        Assert.Equal("Super Drone", Get<UnityEngine.UI.Text>(UiRandomSupport.I, "m_SupportText").text);
        Fly(SpaceTruckerWarp);
        TestGame.WaitUntil(() => OnMain() && MainFlow.I.IsGaming, 20f);
        Assert.Contains("SupportText: +Super Drone", Host.Show());
    }

    // Settings: volumes and credits
    [Fact]
    public void SettingsChangeTheVolumesCancelRestoresThemAndSaveKeepsThem()
    {
        StartInDock();
        Tap("DockFlow.RcvSetting");
        Wait(1f);
        Assert.True(SettingUI.I.IsCurrentState(SettingUI.State.Wait));
        // A slider value from 0 to 1 becomes a volume percentage: 0.3 gives 30 and 0.6 gives 60.
        Host.Command("slide BgmSlider 0.3");
        Host.Command("slide SeSlider 0.6");
        Assert.Equal(30, SoundMgr.I.m_BgmUserVol);
        Assert.Equal(60, SoundMgr.I.m_SeUserVol);
        Tap("SettingUI.CancelSetting");
        // Cancel restores the values held when the panel opened, 100 for both.
        Assert.Equal(100, SoundMgr.I.m_BgmUserVol);
        Assert.Equal(100, SoundMgr.I.m_SeUserVol);
        Wait(1f);
        Assert.True(DockFlow.I.IsCurrentState(DockFlow.State.Wait));

        Tap("DockFlow.RcvSetting");
        Wait(1f);
        Tap("SettingUI.OpenCredit");
        Assert.Contains("CreditPanelText: Credits", Host.Show());
        Tap("SettingUI.CloseCredit");
        Wait(1f);
        Assert.DoesNotContain("CreditPanelText: Credits", Host.Show());
        Host.Command("slide BgmSlider 0.3");
        Host.Command("slide SeSlider 0.6");
        // Only this save makes the volumes last through the Restart below.
        Tap("SettingUI.SaveSettingData");
        Wait(1f);
        Assert.True(DockFlow.I.IsCurrentState(DockFlow.State.Wait));

        Restart();
        WaitInDock();
        Assert.Equal(30, SoundMgr.I.m_BgmUserVol);
        Assert.Equal(60, SoundMgr.I.m_SeUserVol);
        Assert.Equal(0.8f * 0.3f, SoundMgr.I.CurrentBgmSource.volume, 3);   // the Dock's track (base volume 0.8) at 30%
        Tap("DockFlow.RcvSetting");
        Wait(1f);
        Assert.Contains("BgmSlider: 0.3", Host.Show());
        Assert.Contains("SeSlider: 0.6", Host.Show());
    }

    // Settings: FPS, game speed, quality, language
    [Fact]
    public void SettingsSaveFpsSpeedQualityAndLanguageAndReloadTheDock()
    {
        StartInDock();
        // Kept so the check at the end shows that the language button changed the region.
        REGION region = GameArchive.I.RegionCode;
        Tap("DockFlow.RcvSetting");
        Wait(1f);
        Tap("SettingUI.PushFpsButton");
        // One tap takes the speed to 120%, which is stored as 1.2.
        Tap("SettingUI.ChangeSppedSetting");
        Tap("SettingUI.PushQuality");
        Tap("SettingUI.PushedLanguageButton");
        Tap("GameArchive.ChangeEffectSetting");                          // screen effects off
        Assert.Contains("Fps: FPS : 30", Host.Show());
        Assert.Contains("GameSpeed: GameSpeed : 120%", Host.Show());
        Assert.Contains("Quality: Quality : Low", Host.Show());
        DockFlow before = DockFlow.I;
        Tap("SettingUI.CloseSettingPanel");
        Wait(3f);
        WaitInDock();
        Assert.NotSame(before, DockFlow.I);                               // the Dock was loaded again

        Restart();
        WaitInDock();
        Assert.Equal(FRAMERATE.FPS_30, GameArchive.I.CurrentTargetFps);
        Assert.Equal(1.2f, GameArchive.I.CurrentGameSpeedSetting);
        Assert.Equal(QUALITY.Low, GameArchive.I.CurrentQuality);
        // A Restart keeps the new region, so the language choice was saved.
        Assert.NotEqual(region, GameArchive.I.RegionCode);
        Assert.False(GameArchive.I.VisibleEffect);
    }

    // The exits and their locks
    [Fact]
    public void VoyageTerraAndTheHardestWarpAreLockedUntilEnoughPlanets()
    {
        // Four planets are one short of the five that the lock text asks for. Each locked exit
        // leaves DockFlow in Wait instead of starting a run.
        StartInDock(d => d.m_RankingData.NewSurvivePlanet = 4);
        foreach (Vector2 exit in new[] { Terra, Voyage, AceWarp })
        {
            Fly(exit);
            Home();
        }
        Assert.True(DockFlow.I.IsCurrentState(DockFlow.State.Wait));
        Assert.Contains("Towards Terra locked: Unlock: Survive 5 Planets", Host.Show());
    }

    [Fact]
    public void OpenExitsSetTheirModeAndTerraItsCourseByTheShipsSide()
    {
        StartInDock(d => d.m_RankingData.NewSurvivePlanet = 15);
        // One unit right of Terra's centre picks the long course; one unit left, below, picks the
        // short one.
        Fly(Terra + new Vector2(1f, 0f));
        Assert.Equal(MODE.TowardsTerra, GameArchive.I.CurrentMode);
        Assert.Equal(TERRA_DISTANCE.Long, GameArchive.I.CurrentTerraDistance);
        Assert.Equal(DIFFICULTY.StarFighter, GameArchive.I.CurrentDifficulty);
        TestGame.WaitUntil(() => TestGame.Scene == "Scene_Main", 5f);

        foreach (Vector2 exit in new[] { Terra - new Vector2(1f, 0f), Voyage, AceWarp })
        {
            SceneSelecter.I.ChangeScene(SCENE.Dock);                       // back, as quitting a run does
            // Gives the scene load time to finish before WaitInDock.
            Wait(2.5f);
            WaitInDock();
            Fly(exit);
            Assert.True(DockFlow.I.IsCurrentState(DockFlow.State.GoOut));
            TestGame.WaitUntil(() => TestGame.Scene == "Scene_Main", 5f);
            // == on Vector2 compares within 1e-5, so Terra minus (1, 0) matches neither Voyage nor
            // AceWarp and falls to the last branch.
            if (exit == Voyage) Assert.Equal(MODE.Voyage, GameArchive.I.CurrentMode);
            else if (exit == AceWarp) Assert.Equal(DIFFICULTY.GaracticAce, GameArchive.I.CurrentDifficulty);
            else Assert.Equal(TERRA_DISTANCE.Short, GameArchive.I.CurrentTerraDistance);
        }
    }

    // Ranking and achievements
    [Fact]
    public void RankingAndAchievementButtonsShowThemThroughSocial()
    {
        StartInDock();
        // The console is redirected to read what the Social calls print. The finally block
        // restores it even if a Tap throws.
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            Tap("DockFlow.PushRanking");
            Tap("DockFlow.PushAchievement");
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.Contains("[Social] leaderboards:", output.ToString());
        Assert.Contains("[Social] achievements:", output.ToString());
    }

    [Fact]
    public void RankingWithoutSignInAsksToSignIn()
    {
        StartInDock();
        // Signed out, so the ranking button has to ask for a sign-in first.
        GameArchive.I.m_IsLogin = false;
        Tap("DockFlow.PushRanking");
        Assert.Contains("Please login to GooglePlay Game Service.", Host.Show());
        // The same press signs in again after the message.
        Assert.True(GameArchive.I.m_IsLogin);                             // signed in again
    }

    // The records and the debug panel
    [Fact]
    public void TheScoreViewerShowsTheRecordsAndDebugAddsCashOrDeletesTheSaves()
    {
        StartInDock(d =>
        {
            d.m_RankingData.NewHighscore = 12345;
            d.m_RankingData.NewSurvivePlanet = 7;
            d.m_GameData.m_RescueNum = 3;
        });
        string screen = Host.Show();
        // The score is shown with a thousands separator: 12345 becomes "12,345".
        Assert.Contains("SurvivalScoreText: 12,345", screen);
        Assert.Contains("SurvivalPlanetScoreText: 7", screen);
        Assert.Contains("RescueText: 3", screen);

        Tap("UiDockDebug.SwitchDebugPanel");
        Assert.Contains("DebugPanelText: DEBUG", Host.Show());
        Tap("UiDockDebug.DebugAddMoney");
        // The starting 3000 plus 100000 from the debug button gives 103000, both in the file and
        // on screen.
        Assert.Equal(103000, Saved<GameData>("GAME_DATA").m_Cash);
        Assert.Contains("Cash: 103000", Host.Show());

        Tap("UiDockDebug.DebugDeleteData");
        // One step is enough for the deletion to load Scene_GameStart. The managers then hold the
        // initial data again: 3000 cash, no tutorial done, no high score.
        Engine.Step();
        Assert.Equal("Scene_GameStart", TestGame.Scene);
        Assert.Equal(3000, LocalDataMgr.I.m_GameData.m_Cash);
        Assert.False(LocalDataMgr.I.m_TutorialData.m_TutoDock);
        Assert.Equal(0, LocalDataMgr.I.m_RankingData.NewHighscore);
        TestGame.WaitUntil(() => TestGame.Scene == "Scene_Main", 10f);     // a new player starts with the tutorial run
    }
}
