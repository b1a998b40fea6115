using System;
using System.Linq;
using System.Reflection;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;
using static TestGame;

// Scene_Main: bombs, drones, stage items, miss and resurrection, the result's ad bonus,
// played through the game's own code from the boot scene on.
public class MainItemsTests
{
    //---------------------------------------------------------------- jobs

    [Fact]
    public void PlayerBomb_DestroysEnemiesInRange_BossLosesATenth_CountsDown_NoneLeftDoesNothing()
    {
        StartGaming();
        Tap("UiMainDebug.PushMuteki");
        QuietStage();
        StageMgr.I.DisableStageBomb();                           // only the ship's own bomb goes off here
        Vector3 ship = PlayerControler.I.GetPlayerTransf.position;
        EnemyCommonParam near = Still(EnemyNo.ZakoMoveAndStop, ship + new Vector3(3f, 0f, 0f));
        EnemyCommonParam far = Still(EnemyNo.ZakoMoveAndStop, ship + new Vector3(0f, 14f, 0f));
        EnemyCommonParam boss = EnemyMgr.I.InstanceEnemy(EnemyNo.BossCircle, ship + new Vector3(-4f, 0f, 0f)).GetComponent<EnemyCommonParam>();
        WaitUntil(() => near.m_CanMove && far.m_CanMove && boss.m_CanMove, 3f);
        int bossHp = boss.m_Hp;
        Assert.Equal("1", BombText());

        Tap("MainManager.RcvUseBomb");
        Assert.Equal("0", BombText());
        Host.Command("wait 0.5");
        Assert.False(near.gameObject.activeSelf);               // blown up
        Assert.True(far.gameObject.activeSelf);                  // out of range
        // This is integer division, so a MaxHp of 250 costs 25 and anything below 10 costs
        // nothing.
        Assert.Equal(bossHp - boss.m_MaxHp / 10, boss.m_Hp);     // a boss loses a tenth of its life
        Assert.True(MainManager.I.IsNoDamage);                   // the ship is shielded while the bomb lasts

        Transform bomb = Get<Transform>(MainManager.I, "m_BombTransf");
        WaitUntil(() => !bomb.gameObject.activeSelf, 3f);        // the bomb ends after its time
        Assert.False(MainManager.I.IsNoDamage);

        // none left: nothing happens
        Tap("MainManager.RcvUseBomb");
        Host.Command("wait 0.5");
        Assert.Equal("0", BombText());
        Assert.False(bomb.gameObject.activeSelf);
        Assert.False(MainManager.I.IsNoDamage);
    }

    [Fact]
    public void StageBomb_ShipFliesIntoSwitch_BlastKillsEnemies_BombComesBackElsewhere()
    {
        StartGaming();
        Tap("UiMainDebug.PushMuteki");
        QuietStage();
        StageBomb stageBomb = Get<StageBomb>(StageMgr.I, "m_StageBomb");
        Transform bombSwitch = stageBomb.transform.GetChild(0);
        Assert.True(stageBomb.gameObject.activeSelf && bombSwitch.gameObject.activeSelf);   // placed at the stage start
        Vector3 roaming = stageBomb.transform.position;
        // The ship is put in the quadrant opposite the switch so the roaming switch does not run
        // into it before the first check.
        PlacePlayer(new Vector3(roaming.x > 0f ? -15f : 15f, roaming.y > 0f ? -20f : 20f, 0f));   // the ship waits out of its way, across the stage
        Host.Command("wait 1");
        Assert.NotEqual(roaming, stageBomb.transform.position);                              // the switch roams

        EnemyCommonParam enemy = Still(EnemyNo.ZakoMoveAndStop, PlayerControler.I.GetPlayerTransf.position + new Vector3(0f, -8f, 0f));
        WaitUntil(() => enemy.m_CanMove, 3f);
        enemy.transform.position = stageBomb.transform.position;
        Host.Command("wait 0.2");
        Assert.True(bombSwitch.gameObject.activeSelf);           // an enemy does not set it off
        // The enemy is moved off the switch, but only 2 units, so the blast still reaches it.
        enemy.transform.position = stageBomb.transform.position + new Vector3(2f, 0f, 0f);
        PlacePlayer(stageBomb.transform.position);               // the ship flies into the switch
        Host.Command("wait 0.5");
        Assert.False(bombSwitch.gameObject.activeSelf);
        Assert.False(enemy.gameObject.activeSelf);

        // it folds up and is placed again, away from the ship
        Vector3 blown = stageBomb.transform.position;
        WaitUntil(() => bombSwitch.gameObject.activeSelf, 3f);
        Assert.NotEqual(blown, stageBomb.transform.position);
        // The switch comes back at least 5 units from the ship.
        Assert.True(Vector2.Distance(stageBomb.transform.position, PlayerControler.I.GetPlayerTransf.position) >= 5f);
    }

    [Fact]
    public void Drones_ButtonsPerUpgrade_LaunchOnce_DodgeStealSupplyGiveDecoyCashRepair_EndAfterTheirTime()
    {
        StartGaming();
        Tap("UiMainDebug.PushMuteki");
        QuietStage();
        DroneButton[] buttons = DroneButtons();
        // The Drone upgrade's value at index 2 is the button count. The value at index 0 is the
        // tier whose kinds the buttons may carry.
        int slots = (int)UpgradeMaster.I.GetValue(GameArchive.I.GetUpgradeLv(UPGRADE.Drone, WEAPON_TYPE.None, 2), UPGRADE.Drone, WEAPON_TYPE.None, 2);
        int tier = (int)UpgradeMaster.I.GetValue(GameArchive.I.GetUpgradeLv(UPGRADE.Drone, WEAPON_TYPE.None, 0), UPGRADE.Drone, WEAPON_TYPE.None, 0);
        Assert.Equal(slots, buttons.Length);
        string[] kinds = CommonDefine.GetDroneTypeArray(tier).Select(k => ((DRONE_TYPE)k).ToString()).ToArray();
        foreach (DroneButton b in buttons)
        {
            string icon = Get<UnityEngine.UI.Image>(b, "m_DroneIconImage").sprite.name;
            // When there is no '/', LastIndexOf gives -1 and the +1 keeps the whole sprite name.
            Assert.Contains(icon.Substring(icon.LastIndexOf('/') + 1), kinds);   // its kind's icon
        }

        // the button launches its drone once: the first tier's kinds, Dodge and Steal, are a decoy and a cash rush
        Tap("DroneButton.PushDroneButton");
        DroneData drone = Drones().Single();
        Assert.Contains(drone.m_DroneType, new[] { DRONE_TYPE.Decoy, DRONE_TYPE.Cash });
        // An alpha of 0.2 marks a spent button, and a second tap launches nothing.
        Assert.Equal(0.2f, Get<CanvasGroup>(buttons[0], "m_ButtonCanvas").alpha);
        Tap("DroneButton.PushDroneButton");
        Assert.Single(Drones());
        // Destroy takes effect at the end of the frame, so without the step the next
        // Drones().Single() would still see this drone and throw.
        UnityEngine.Object.Destroy(drone.gameObject);
        Engine.Step();

        // Dodge: a decoy circles where it was launched and draws the enemies
        Tap("MainManager.SetDrone Dodge");
        DroneData decoy = Drones().Single();
        Assert.Equal(DRONE_TYPE.Decoy, decoy.m_DroneType);
        Vector3 centre = PlayerControler.I.GetPlayerTransf.position;
        Vector3 decoyAt = decoy.transform.position;
        Host.Command("wait 0.5");
        Assert.Same(decoy.transform, MainManager.I.EnemyTargetTransf);
        Assert.NotEqual(decoyAt, decoy.transform.position);
        // The decoy circles at radius 2 around where the ship was at launch, checked to 2 decimal
        // places.
        Assert.Equal(2f, Vector2.Distance(decoy.transform.position, centre), 2);

        // Steal: a cash rush doubles the drop rate, its drone following the ship
        Tap("MainManager.SetDrone Steal");
        Assert.Equal(2f, Get<float>(MainManager.I, "m_CashDroneRate"));
        Assert.Contains("CASH RUSH!", Host.Show());
        DroneData cash = Drones().Single(d => d.m_DroneType == DRONE_TYPE.Cash);
        PlacePlayer(new Vector3(6f, 4f, 0f));
        Host.Command("wait 2");
        Assert.True(Vector2.Distance(cash.transform.position, PlayerControler.I.GetPlayerTransf.position) < 1f);

        // Supply: a repair mends worn weapons
        WeaponData weapon = FitWeapon(WEAPON_TYPE.SingleShot);
        weapon.m_Hp = 1;
        Tap("MainManager.SetDrone Supply");
        Assert.Equal(2, weapon.m_Hp);
        Assert.Contains("Repair 1 Weapons", Host.Show());

        // after their time they go, and what they did ends with them
        WaitUntil(() => Drones().Length == 0, 15f);
        Assert.Same(PlayerControler.I.GetPlayerTransf, MainManager.I.EnemyTargetTransf);
        Assert.Equal(1f, Get<float>(MainManager.I, "m_CashDroneRate"));
    }

    [Fact]
    public void StageItem_ShotEnoughTimes_GivesAnEffectWithItsMessage_EachEffectDoesWhatItSays()
    {
        StartGaming();
        Tap("UiMainDebug.PushMuteki");
        QuietStage();
        WeaponData weapon = FitWeapon(WEAPON_TYPE.SingleShot);
        StageItem item = SpawnStageItem();
        Host.Set(item, "m_MoveSpeed", 0f);
        // The item sits 6 units along the weapon's facing. With its speed at 0, the shots keep
        // reaching it.
        item.transform.position = weapon.transform.position + weapon.transform.rotation * Vector3.up * 6f;

        string first = ItemEffect(weapon, () =>
        {
            // The counter goes down from 10 with each hit, so "9" means the first shot has landed.
            // The collider switching off below means all ten are in.
            WaitUntil(() => MainBinder.I.m_StageItemText.text == "9", 5f);      // 10 hits on planet 1, the count shown
            Collider2D coll = Get<Collider2D>(item, "m_Coll");
            WaitUntil(() => !coll.enabled, 10f);
        });
        Assert.False(Get<Transform>(item, "m_SpriteTransf").gameObject.activeSelf);

        // the effect is drawn at random: drawn again until each of the seven has shown
        var seen = new System.Collections.Generic.HashSet<string> { first };
        // The 500 cap keeps the loop finite if an effect never turns up; the assert below then
        // fails.
        for (int i = 0; i < 500 && seen.Count < 7; i++) seen.Add(ItemEffect(weapon, () => MainManager.I.ActivateStageItemEffect(item.transform.position)));
        Assert.Equal(7, seen.Count);
    }

    [Fact]
    public void MissAndResurrection_ComesBackWhileLivesRemain_WatchAdRevivesRepairedWithABomb_OncePerRun()
    {
        StartGaming();
        Tap("UiMainDebug.PushNoDeathEnemy");
        QuietStage();
        WeaponData weapon = FitWeapon(WEAPON_TYPE.SingleShot);
        weapon.m_Hp = 1;
        // One life is kept in reserve so the first loss is a miss and not the end.
        Host.Set(MainManager.I, "m_PlayerRemain", 1);

        // a life left: the ship comes back after a moment
        LoseALife();
        Assert.True(MainFlow.I.IsCurrentState(MainFlow.State.Miss));
        Assert.Equal("0", MainBinder.I.m_PlayerHp.text);
        WaitUntil(() => MainFlow.I.IsGaming, 3f);
        // The shield after coming back has to drop first, or the next enemy could not cost a life.
        WaitUntil(() => !MainManager.I.IsNoDamage, 3f);

        // the last one, on planet 3 with the Dock tutorial done: resurrection is offered
        OfferResurrection();
        int bombs = int.Parse(BombText());
        Tap("UiResurrection.PushWatchAd");
        WaitUntil(() => MainFlow.I.IsGaming, 5f);
        Assert.Equal(CommonDefine.WeaponsDurability, weapon.m_Hp);
        Assert.Equal(bombs + 1, int.Parse(BombText()));
        Assert.False(MainManager.I.IsPlayerDeath);
        Assert.True(MainManager.I.m_ShowRewardAd);

        // once per run: the next loss goes to the result
        WaitUntil(() => !MainManager.I.IsNoDamage, 3f);
        LoseALife();
        WaitUntil(() => MainFlow.I.IsCurrentState(MainFlow.State.Result), 2f);
        Host.Command("wait 2");
        // After two more seconds the panel has still not opened, since the resurrection was
        // already used.
        Assert.True(UiResurrection.I.IsCurrentState(UiResurrection.State.None));
    }

    [Fact]
    public void ResultAfterResurrection_ShowsRewardedAd_AddsAdBonusCash_Saved()
    {
        StartGaming();
        Tap("UiMainDebug.PushNoDeathEnemy");
        QuietStage();
        OfferResurrection();
        Tap("UiResurrection.PushWatchAd");
        WaitUntil(() => MainFlow.I.IsGaming, 5f);
        WaitUntil(() => !MainManager.I.IsNoDamage, 3f);
        MainManager.I.GetMoney(3000);
        int runCash = MainManager.I.Cash;
        // The bonus is a third of the run's cash, kept between 300 and 1500. For example, 600
        // gives 300, 3000 gives 1000 and 6000 gives the cap of 1500. GetMoney(3000) puts the run
        // at 3000 or more, so the bonus lands between 1000 and 1500.
        int bonus = Math.Clamp(runCash / 3, 300, 1500);
        int saved = LocalDataMgr.I.m_GameData.m_Cash;

        LoseALife();
        WaitUntil(() => UiResult.I.IsCurrentState(UiResult.State.UnlockShip), 15f);
        Assert.Contains(runCash + " + " + bonus, Host.Show());
        Assert.Equal(saved + runCash + bonus, LocalDataMgr.I.m_GameData.m_Cash);
        // Watching the resurrection ad also resets the interstitial counter.
        Assert.Equal(0, GameArchive.I.m_InterAdCount);           // the ad counts as the interstitial

        // a later ad bonus with no ad to show gives no cash: the last ad's reward is spent
        RewardBasedVideoAd.Instance.LoadAd(null, "");
        // One frame lets the load be handled before the button is tapped.
        Engine.Step();
        Tap("UiResult.PushAdBonusButton");
        Host.Command("wait 1");
        Assert.Equal(saved + runCash + bonus, LocalDataMgr.I.m_GameData.m_Cash);

        // After a restart the cash is read back from the save, so the total must have been written
        // out.
        TestGame.Restart();
        Assert.Equal(saved + runCash + bonus, LocalDataMgr.I.m_GameData.m_Cash);
    }

    //---------------------------------------------------------------- rules the jobs rest on

    [Fact]
    public void Resurrection_NoAdLoaded_SaysSoAndStays_NoAdGoesToResult()
    {
        StartGaming();
        Tap("UiMainDebug.PushNoDeathEnemy");
        QuietStage();
        OfferResurrection();
        Host.Set(AdMobReward.I, "m_RewardAdUnitId", "");         // the next ad fails to load
        AdMobReward.I.AdRequestAndLoad();
        // One frame lets the failed load land before the panel's button is tapped.
        Engine.Step();

        Tap("UiResurrection.PushWatchAd");
        Assert.Contains("Sorry, It can't load Ad Video now.", Host.Show());
        Host.Command("wait 2");
        Assert.True(UiResurrection.I.IsCurrentState(UiResurrection.State.Wait));
        Assert.True(MainFlow.I.IsCurrentState(MainFlow.State.WcallResurrect));
        Assert.False(MainManager.I.m_ShowRewardAd);

        Tap("UiResurrection.PushNoAd");
        WaitUntil(() => MainFlow.I.IsCurrentState(MainFlow.State.Result), 3f);
    }

    [Fact]
    public void NoResurrectionBeforePlanet3_ResultShowsTheInterstitialWhenDue()
    {
        StartGaming();
        Tap("UiMainDebug.PushNoDeathEnemy");
        QuietStage();
        LocalDataMgr.I.m_TutorialData.m_TutoDock = true;
        // Planet 2 is below 3, so no resurrection is offered even with the tutorial done.
        Host.Set(MainManager.I, "m_CurrentStageNo", 2);
        Host.Set(MainManager.I, "m_PlayerRemain", 0);
        // Setting the counter at the trigger makes the interstitial due at this result.
        GameArchive.I.m_InterAdCount = CommonDefine.TriggerCountShowAd;

        LoseALife();
        // The flow goes straight to the result, never through WcallResurrect.
        Assert.True(MainFlow.I.IsCurrentState(MainFlow.State.Result));
        WaitUntil(() => UiResult.I.IsCurrentState(UiResult.State.UnlockShip), 15f);
        // The counter is zeroed because the interstitial was shown.
        Assert.Equal(0, GameArchive.I.m_InterAdCount);
        Assert.True(UiResurrection.I.IsCurrentState(UiResurrection.State.None));
    }

    //---------------------------------------------------------------- helpers

    /// <summary>An enemy that stays where it is put.</summary>
    static EnemyCommonParam Still(EnemyNo no, Vector3 pos)
    {
        GameObject go = EnemyMgr.I.InstanceEnemy(no, pos);
        // Only enemy kinds carrying AiZakoMoveAndStop can be passed here.
        Host.Set(go.GetComponent<AiZakoMoveAndStop>(), "m_MoveSpeed", 0f);
        return go.GetComponent<EnemyCommonParam>();
    }

    /// <summary>An enemy on the ship until it costs a life; then it goes.</summary>
    static void LoseALife()
    {
        GameObject enemy = EnemyMgr.I.InstanceEnemy(EnemyNo.Zako, PlayerControler.I.GetPlayerTransf.position);
        WaitUntil(() => !MainFlow.I.IsGaming, 3f);
        // The enemy is switched off so it cannot take another life once the ship is back.
        enemy.SetActive(false);
    }

    /// <summary>The last life lost on planet 3 with the Dock tutorial done, until the resurrection panel waits.</summary>
    static void OfferResurrection()
    {
        // All three conditions are needed for the offer: the Dock tutorial done, planet 3, and no
        // lives left.
        LocalDataMgr.I.m_TutorialData.m_TutoDock = true;
        Host.Set(MainManager.I, "m_CurrentStageNo", 3);
        Host.Set(MainManager.I, "m_PlayerRemain", 0);
        LoseALife();
        Assert.True(MainFlow.I.IsCurrentState(MainFlow.State.WcallResurrect));
        WaitUntil(() => UiResurrection.I.IsCurrentState(UiResurrection.State.Wait), 5f);
        Assert.Equal(Vector3.one, Get<Transform>(UiResurrection.I, "m_MainPanel").localScale);
        Assert.Contains("ResurrectionTitle: CONTINUE?", Host.Show());
    }

    /// <summary>Gives a stage item's effect and checks that what its message names happened; returns the message's last word.</summary>
    static string ItemEffect(WeaponData weapon, Action give)
    {
        // The weapon starts one below full before each draw so that a REPAIR shows as a change.
        weapon.m_Hp = CommonDefine.WeaponsDurability - 1;
        int bombs = int.Parse(BombText()), cash = MainManager.I.Cash, stageScore = Get<int>(MainManager.I, "m_StageScore");
        // Snapshots are taken before the effect, so each branch below compares against them.
        int slots = MainManager.I.EquipWeaponMax, lying = LyingWeapons(), droneButtons = DroneButtons().Length;
        give();
        string log = Get<UnityEngine.UI.Text>(UiMainPlayerLog.I, "m_LogText").text;
        if (log == "+ BOMB!") Assert.Equal(bombs + 1, int.Parse(BombText()));
        else if (log.EndsWith(" CASH!")) Assert.Equal(cash + int.Parse(log.Substring(1, log.Length - 7)), MainManager.I.Cash);
        else if (log.EndsWith(" SCORE!")) Assert.Equal(stageScore + 5000, Get<int>(MainManager.I, "m_StageScore"));
        else if (log == "REPAIR!") Assert.Equal(CommonDefine.WeaponsDurability, weapon.m_Hp);
        else if (log == "FIND WEAPON!") Assert.Equal(lying + 1, LyingWeapons());
        else if (log == "+2 SLOT!") Assert.Equal(slots + 2, MainManager.I.EquipWeaponMax);
        else if (log == "+ DRONE!") Assert.Equal(droneButtons + 1, DroneButtons().Length);
        else Assert.Fail("no stage item message: " + log);
        // The last words (BOMB!, CASH!, SCORE!, REPAIR!, WEAPON!, SLOT!, DRONE!) are all
        // different, so the caller can count seven distinct effects by them.
        return log.Substring(log.LastIndexOf(' ') + 1);
    }

    /// <summary>Rolls the stage start's item dice until a stage item is out.</summary>
    static StageItem SpawnStageItem()
    {
        var spawn = typeof(StageMgr).GetMethod("SpawnItem", BindingFlags.Instance | BindingFlags.NonPublic);
        // SpawnItem is private and only sometimes yields an item, so it is rolled up to 100 times.
        for (int i = 0; i < 100 && StageMgr.I.m_WeaponParent.GetComponentInChildren<StageItem>() == null; i++) spawn.Invoke(StageMgr.I, null);
        // One frame lets the new item's start-up run before the test moves it.
        Engine.Step();
        return StageMgr.I.m_WeaponParent.GetComponentInChildren<StageItem>();
    }

    static DroneButton[] DroneButtons()
    {
        return Get<Transform>(MainManager.I, "m_DroneButtonParent").GetComponentsInChildren<DroneButton>();
    }

    static DroneData[] Drones()
    {
        return StageMgr.I.m_WeaponParent.GetComponentsInChildren<DroneData>();
    }

    static int LyingWeapons()
    {
        return StageMgr.I.m_WeaponParent.GetComponentsInChildren<WeaponData>().Count(w => !w.m_IsSet);
    }

    static string BombText()
    {
        return Get<UnityEngine.UI.Text>(MainManager.I, "m_BombNumText").text;
    }
}
