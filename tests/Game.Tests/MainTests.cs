/*
 * Plays Main-mode runs of Scene_Main through the TestGame helpers. Each test starts a run, taps
 * game methods by name, and moves time on with Host wait commands or WaitUntil polls. It then
 * asserts on the MainManager, MainFlow, StageMgr, LocalDataMgr and GameArchive singletons. Those
 * singletons and the saved data are the only state the steps share, so after TestGame.Restart the
 * assertions read what the earlier run saved. Debug switches, QuietStage and Host.Set writes come
 * before the spawns or timer ends they are meant to shape. The helpers at the end read private
 * fields by name and count slots whose collider is on.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using static TestGame;

// Scene_Main: a Main-mode run played through the game's own code, from the boot scene on.
public class MainTests
{
    //---------------------------------------------------------------- jobs

    [Fact]
    public void FirstFlight_TutorialPagesSaveTutoMain_LaterRunGoesStraightToGaming()
    {
        // On a first boot with no tutorial saved, the run stops on the tutorial's first page
        // instead of reaching Gaming.
        BootToMain();
        Assert.True(UiMainTutorial.I.IsCurrentState(UiMainTutorial.State.Main));
        Assert.Contains("TUTORIAL 1/3", Host.Show());

        // Three Ok taps walk the pages; TutoMain is saved and the flow reaches Gaming only after
        // the third.
        Tap("UiMainTutorial.PushOk");
        Assert.True(UiMainTutorial.I.IsCurrentState(UiMainTutorial.State.Control));
        Tap("UiMainTutorial.PushOk");
        Tap("UiMainTutorial.PushOk");
        Host.Command("wait 0.1");
        Assert.True(LocalDataMgr.I.m_TutorialData.m_TutoMain);
        Assert.True(MainFlow.I.IsCurrentState(MainFlow.State.Gaming));
        // Gaming runs at the saved speed setting, not at a fixed time scale.
        Assert.Equal(GameArchive.I.CurrentGameSpeedSetting, Time.timeScale);
        Host.Command("touch 540 640");                 // the right half of the screen: the stick that turns the ship
        Host.Command("move 640 640");
        Host.Command("wait 0.1");
        // The touch at x 540 followed by a move to x 640 pushes the stick toward +x, which must
        // leave the ship turned to 270 degrees, within one degree.
        Assert.Equal(270f, Get<Transform>(PlayerControler.I, "m_PlayerRotateTransf").eulerAngles.z, 1);

        // the next run (same saved data) skips the tutorial
        TestGame.Restart();
        // Restart boots from the start scene again, so this polls up to 20 seconds for Main to
        // come up and reach Gaming.
        WaitUntil(() => OnMain() && MainFlow.I.IsGaming, 20f);
        Assert.True(UiMainTutorial.I.IsCurrentState(UiMainTutorial.State.None));
    }

    [Fact]
    public void PlayStage_TimerWarpsToNextPlanet_BossStageWaitsForBoss_EasyEndsWithResult()
    {
        StartGaming();
        Tap("UiMainDebug.PushMuteki");
        Assert.Contains("Planet 1", Host.Show());
        Assert.True(SoundMgr.I.CurrentBgmSource.isPlaying);                         // one of the stage tracks plays
        // The playing clip's name must equal the path of one of the selected tracks.
        Assert.Contains(SoundMgr.I.CurrentBgmSource.clip.name, SoundDefine.GetSelectedBgms().Select(b => SoundDefine.GetBgmPath((BgmType)b)));
        // The timer counts down, so after 5 seconds it must have dropped by more than 4; the
        // missing second is slack for frame stepping.
        float timer = MainManager.I.StageTimer;
        Host.Command("wait 5");
        Assert.True(MainManager.I.StageTimer < timer - 4f);
        Assert.NotEmpty(LiveEnemies());      // the stage's first group spawned on its interval

        // with only the playing track chosen, the next planet starts it again
        LocalDataMgr.I.m_GameData.m_SelectedMusicList = new List<int> { Get<int>(MainManager.I, "m_CurrentMusicNo") };
        // Keep the source playing now: the next planet must play the same clip from a different
        // AudioSource, so the track starts over instead of carrying on.
        AudioSource track = SoundMgr.I.CurrentBgmSource;
        WaitUntil(() => MainManager.I.CurrentStageNo == 2 && MainFlow.I.IsGaming, 25f);
        Assert.Contains("Planet 2", Host.Show());
        Assert.NotSame(track, SoundMgr.I.CurrentBgmSource);
        Assert.Equal(track.clip.name, SoundMgr.I.CurrentBgmSource.clip.name);

        // planet 3 is a boss stage: it waits for its boss, and its timer only starts when the boss is dead
        WaitUntil(() => MainManager.I.CurrentStageNo == 3 && MainFlow.I.IsGaming, 25f);
        // For these 12 seconds the boss is still alive, so the stage number stays at 3 and the
        // timer stays at the stage data's full value.
        Host.Command("wait 12");
        Assert.Equal(3, MainManager.I.CurrentStageNo);
        Assert.Equal(StageMgr.I.GetCurrentStageData.Timer, MainManager.I.StageTimer);   // its timer waits too
        EnemyCommonParam boss = LiveEnemies().Single(e => e.MyEnmeyNo == EnemyNo.BossCircle);
        WaitUntil(() => boss.m_CanMove, 5f);
        // Damage equal to its current hp kills the boss; that starts the timer, and the warp to
        // planet 4 must follow within 15 seconds.
        boss.Damage(boss.m_Hp);
        WaitUntil(() => MainManager.I.CurrentStageNo == 4 && MainFlow.I.IsGaming, 15f);

        // Easy (Space Trucker) ends after planet 15
        Host.Set(MainManager.I, "m_CurrentStageNo", CommonDefine.EASY_END_STAGE);
        // With the stage set to the Easy end and the timer at 0.05, the stage ends on the next
        // moment and goes to Result rather than to another planet.
        Host.Set(MainManager.I, "m_StageTimer", 0.05f);
        WaitUntil(() => MainFlow.I.IsCurrentState(MainFlow.State.Result), 5f);
        // Gives the result screen time to fill in before its text is read.
        Host.Command("wait 6");
        Assert.Contains("SPACE TRUCKER'S RUSULT", Host.Show());
        Assert.Equal(CommonDefine.EASY_END_STAGE, LocalDataMgr.I.m_RankingData.NewSurvivePlanet);
    }

    [Fact]
    public void Weapons_FlyingIntoSlotEquips_NewSlotsOpen_EnemyHitsBreakIt()
    {
        StartGaming();
        Tap("UiMainDebug.PushMuteki");
        Tap("UiMainDebug.PushNoDeathEnemy");
        StageMgr.I.DisableStageBomb();          // its blast would kill the enemy below
        // The count of open slots before any weapon is fitted is the baseline for the opening and
        // closing checked below.
        int openBefore = OpenSlots();
        WeaponData weapon = StageMgr.I.m_WeaponParent.GetComponentsInChildren<WeaponData>().First();
        foreach (Transform other in StageMgr.I.m_WeaponParent) if (other != weapon.transform) UnityEngine.Object.Destroy(other.gameObject);   // none lies beside it

        FitWeapon(weapon);
        Assert.True(weapon.m_IsSet);
        Assert.Equal(1, MainManager.I.EquipedWeaponNum);
        Assert.True(OpenSlots() > openBefore);  // the slots beside the new weapon opened
        UnityEngine.UI.Image[] slots = MainBinder.I.m_WeaponStats.GetComponentsInChildren<UnityEngine.UI.Image>();
        Assert.Equal(MainManager.I.EquipWeaponMax - 1, slots.Count(i => i.color == StageMgr.I.PlayerColor));

        // an enemy sitting on the weapon wears it down (3 hits) and breaks it
        GameObject enemy = EnemyMgr.I.InstanceEnemy(EnemyNo.ZakoMoveAndStop, weapon.transform.position);
        Host.Set(enemy.GetComponent<AiZakoMoveAndStop>(), "m_MoveSpeed", 0f);
        // A destroyed Unity object compares equal to null through Unity's == overload, so this
        // polls until the weapon is destroyed.
        WaitUntil(() => weapon == null, 10f);
        Assert.Equal(0, MainManager.I.EquipedWeaponNum);
        // Breaking the weapon closes the slots it had opened, so the count falls back to the
        // baseline.
        Assert.Equal(openBefore, OpenSlots());
    }

    [Fact]
    public void ShootingAndKills_BulletKillsEnemy_ScoreTimesRate_CashDropCollected()
    {
        StartGaming();
        Tap("UiMainDebug.PushMuteki");
        QuietStage();
        WeaponData weapon = FitWeapon(WEAPON_TYPE.SingleShot);
        Host.Set(MainManager.I, "m_RateDropCash", 1000f);     // every kill drops cash

        // A point 6 units along the weapon's local up, in world space, so the enemy sits in the
        // weapon's line of fire.
        Vector3 ahead = weapon.transform.position + weapon.transform.rotation * Vector3.up * 6f;
        GameObject enemy = EnemyMgr.I.InstanceEnemy(EnemyNo.Zako, ahead);
        WaitUntil(() => !enemy.activeSelf, 10f);              // the weapon fired on its own and its bullets killed it
        // With no debug multiplier, one kill puts the enemy's plain value on the stage score.
        int value = CommonDefine.GetEnemyValue(EnemyNo.Zako);
        Assert.Equal(value.ToString(), StageScoreText());

        // the drop: fly over it
        Transform cash = ActiveMoney().Single();
        // The drop's value is read back from its scale times ten: a scale of 1.5 means 15 cash,
        // and Space Trucker's 70% then pays (int)(15 × 0.7f).
        int cashValue = (int)(cash.localScale.x * 10);
        PlacePlayer(cash.position + new Vector3(1.2f, 0f, 0f));   // within the ship's own money sensor only
        Host.Command("wait 0.1");
        Assert.False(cash.gameObject.activeSelf);
        Assert.Equal((int)(cashValue * 0.7f), MainManager.I.Cash);   // Space Trucker pays 70%

        // the stage score goes to the score at the next warp, times the stage rate (1 on planet 1)
        Host.Set(MainManager.I, "m_StageTimer", 0.05f);
        WaitUntil(() => MainManager.I.CurrentStageNo == 2 && MainFlow.I.IsGaming, 10f);
        Assert.Equal(value, MainManager.I.Score);
    }

    [Fact]
    public void Enemies_MoveAsTheirAi_BossStartsItsAct_TouchingCostsALife()
    {
        StartGaming();
        QuietStage();                                        // no other enemy comes at the ship
        Tap("UiMainDebug.PushNoDeathEnemy");   // no shot kills the chaser
        StageMgr.I.DisableStageBomb();                       // nor the stage bomb's blast

        // switched off in the middle of its defence move, a boss sends out no more enemies
        AiBossSquare square = EnemyMgr.I.InstanceEnemy(EnemyNo.BossSquare, new Vector3(-10f, -10f, 0f)).GetComponent<AiBossSquare>();
        // Killing the boss's tween sequence by its id stops its scripted moves, so the private
        // DeffenseMove can be run by reflection on its own.
        DG.Tweening.DOTween.Kill(Get<string>(square, "m_AnimSeq"));
        typeof(AiBossSquare).GetMethod("DeffenseMove", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(square, null);
        // The enemy count taken just after the boss is switched off is the baseline; eight seconds
        // later it must be unchanged.
        square.gameObject.SetActive(false);
        int enemies = LiveEnemies().Length;
        Host.Command("wait 8");
        Assert.Equal(enemies, LiveEnemies().Length);

        Vector3 start = new Vector3(15f, 20f, 0f);
        GameObject chaser = EnemyMgr.I.InstanceEnemy(EnemyNo.ZakoMove, start);
        Host.Command("wait 3");
        // Starting at (15, 20), the chaser must get more than 3 units closer to the origin within
        // 3 seconds.
        Assert.True(Vector2.Distance(chaser.transform.position, Vector2.zero) < Vector2.Distance(start, Vector2.zero) - 3f);

        GameObject boss = EnemyMgr.I.InstanceEnemy(EnemyNo.BossSquare, new Vector3(-10f, -10f, 0f));
        Host.Command("wait 3");
        Assert.NotEqual(new Vector3(-10f, -10f, 0f), boss.transform.position);   // its Init (m_StartAct) runs its moves
        Assert.Contains(MainManager.I.m_BossParams, p => p.gameObject == boss);
        // Switched off so that it plays no part in the life lost below.
        boss.SetActive(false);

        // The lives count is read from the HUD text, which must drop by exactly one after the
        // touch.
        int lives = int.Parse(MainBinder.I.m_PlayerHp.text);
        // Placed half a unit above the ship, the chaser touches it, and the flow goes to Miss.
        chaser.transform.position = PlayerControler.I.GetPlayerTransf.position + new Vector3(0f, 0.5f, 0f);
        WaitUntil(() => MainFlow.I.IsCurrentState(MainFlow.State.Miss), 2f);
        Assert.Equal((lives - 1).ToString(), MainBinder.I.m_PlayerHp.text);
        WaitUntil(() => MainFlow.I.IsGaming, 5f);              // the ship comes back

        // a bouncing enemy speeds up at each wall; out of the pool again, it starts at its first speed
        GameObject bouncer = EnemyMgr.I.InstanceEnemy(EnemyNo.BounceSpeeder, StageMgr.I.StageMaxPos - new Vector2(1f, 1f));
        AiZakoFreeMove free = bouncer.GetComponent<AiZakoFreeMove>();
        float speed = Get<float>(free, "m_MoveSpeed");
        Host.Set(free, "m_MoveVect", new Vector3(1f, 1f, 0f));
        WaitUntil(() => Get<float>(free, "m_MoveSpeed") > speed, 5f);
        // InstanceEnemy reuses pooled objects: this keeps spawning until it gets back the same
        // object, then checks that reuse reset its speed.
        while (EnemyMgr.I.InstanceEnemy(EnemyNo.BounceSpeeder, Vector2.zero) != bouncer) { }
        Assert.Equal(speed, Get<float>(free, "m_MoveSpeed"));
    }

    [Fact]
    public void PauseResumeRetryQuit()
    {
        StartGaming();
        Tap("MainFlow.PushPause");
        Assert.True(MainFlow.I.IsCurrentState(MainFlow.State.Pause));
        // Pausing stops time, so the stage timer must read the same one second later.
        Assert.Equal(0f, Time.timeScale);
        Host.Command("wait 1");
        Assert.Contains("PauseTitle: PAUSE", Host.Show());
        float timer = MainManager.I.StageTimer;
        Host.Command("wait 1");
        Assert.Equal(timer, MainManager.I.StageTimer);
        Assert.True(UiPause.I.IsCurrentState(UiPause.State.Wait));

        Tap("UiPause.PushResume");
        Host.Command("wait 1");
        Assert.True(MainFlow.I.IsGaming);
        // After Resume, time runs again and the timer falls below the value it had while paused.
        Assert.True(MainManager.I.StageTimer < timer);

        // Replay reloads the scene, so a different MainManager instance is what shows that the
        // reload happened.
        MainManager first = MainManager.I;
        Tap("MainFlow.PushPause");
        Host.Command("wait 1");
        Tap("UiPause.PushReplay");
        WaitUntil(() => OnMain() && MainManager.I != first && MainFlow.I.IsGaming, 20f);
        Assert.Equal(2, GameArchive.I.m_InterAdCount);

        // quitting with the interstitial due: the ad first, then the Dock
        GameArchive.I.m_InterAdCount = CommonDefine.TriggerCountShowAd;
        Tap("MainFlow.PushPause");
        Host.Command("wait 1");
        Tap("UiPause.PushQuit");
        WaitUntil(() => TestGame.Scene == "Scene_Dock", 20f);
        // The counter is back at 0 once the ad has come before the Dock.
        Assert.Equal(0, GameArchive.I.m_InterAdCount);
    }

    [Fact]
    public void Result_LastLifeLost_HighScoreCashExpSaved_NewShipUnlocked_ButtonsWork()
    {
        StartGaming();
        QuietStage();
        // Scorex100 multiplies each kill's value by 100, so two Zako kills bank 2 × 100 × value at
        // the warp.
        Tap("UiMainDebug.SendDebugScorex100");
        Kill(EnemyNo.Zako);
        Kill(EnemyNo.Zako);
        Host.Set(MainManager.I, "m_StageTimer", 0.05f);
        WaitUntil(() => MainManager.I.CurrentStageNo == 2 && MainFlow.I.IsGaming, 10f);
        int score = MainManager.I.Score;
        Assert.Equal(2 * 100 * CommonDefine.GetEnemyValue(EnemyNo.Zako), score);
        // The run's cash is read back rather than computed, because the mode's pay rate applies to
        // what GetMoney adds.
        MainManager.I.GetMoney(500);
        int runCash = MainManager.I.Cash;
        int savedCash = LocalDataMgr.I.m_GameData.m_Cash;
        LocalDataMgr.I.m_GameData.m_Exp = 90;               // 10 short of the next ship

        Host.Set(MainManager.I, "m_PlayerRemain", 0);         // the last life
        EnemyMgr.I.InstanceEnemy(EnemyNo.Zako, PlayerControler.I.GetPlayerTransf.position);
        WaitUntil(() => MainFlow.I.IsCurrentState(MainFlow.State.Result), 3f);
        // Polls up to 15 seconds while the result screen works through to its unlock panel.
        WaitUntil(() => UiResult.I.IsCurrentState(UiResult.State.UnlockShip), 15f);
        Host.Command("wait 3");
        string screen = Host.Show();
        Assert.Contains("HIGH SCORE!", screen);
        Assert.Contains("NEW SHIP UNLOCKED!", screen);
        Assert.Contains(CommonDefine.GetShipTypeName((SHIP_TYPE)2), screen);

        Tap("UiResult.CloseUnlockPanel");
        WaitUntil(() => UiResult.I.IsCurrentState(UiResult.State.Wait), 3f);

        // what was saved
        TestGame.Restart();
        // These values are read after a reload, so they come from saved data: the score, planet 1
        // as the furthest reached, the run's cash added, and ship unlock level 2.
        Assert.Equal(score, LocalDataMgr.I.m_RankingData.NewHighscore);
        Assert.Equal(1, LocalDataMgr.I.m_RankingData.NewSurvivePlanet);
        Assert.Equal(savedCash + runCash, LocalDataMgr.I.m_GameData.m_Cash);
        Assert.Equal(100, LocalDataMgr.I.m_GameData.m_Exp);
        Assert.Equal(2, LocalDataMgr.I.m_GameData.m_ShipUnlockLv);

        // the next run (tutorial done): lose it at once, then retry from the result
        WaitUntil(() => OnMain() && MainFlow.I.IsGaming, 20f);
        Host.Set(MainManager.I, "m_PlayerRemain", 0);
        EnemyMgr.I.InstanceEnemy(EnemyNo.Zako, PlayerControler.I.GetPlayerTransf.position);
        WaitUntil(() => UiResult.I.IsCurrentState(UiResult.State.Wait), 20f);
        MainManager before = MainManager.I;
        Tap("UiResult.PushedRetry");
        // Retry reloads the scene; a new MainManager in Gaming shows that it did.
        WaitUntil(() => OnMain() && MainManager.I != before && MainFlow.I.IsGaming, 20f);
    }

    [Fact]
    public void DebugPanel_AddsLivesWeaponsScoreAndMoneyTimes100()
    {
        StartGaming();
        int lives = int.Parse(MainBinder.I.m_PlayerHp.text);
        // Opening the debug panel stops time, and closing it sets the time scale back to 1.
        Tap("UiMainDebug.SwitchDebugPanel");
        Assert.Contains("DEBUG", Host.Show());
        Assert.Equal(0f, Time.timeScale);
        Tap("UiMainDebug.SendDebugAddRemain");
        Tap("UiMainDebug.SendDebugManyWeapon");
        Tap("UiMainDebug.SendDebugScorex100");
        Tap("UiMainDebug.SendDebugMoneyx100");
        Tap("UiMainDebug.SwitchDebugPanel");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal((lives + 1).ToString(), MainBinder.I.m_PlayerHp.text);
        Assert.True(MainManager.I.m_DebugManyWeapon);

        Kill(EnemyNo.Zako);
        Assert.Equal((100 * CommonDefine.GetEnemyValue(EnemyNo.Zako)).ToString(), StageScoreText());
        MainManager.I.GetMoney(10);
        // The expected cash uses the same float multiply and truncation: 10, times 100 from
        // Moneyx100, times 0.7f for the mode.
        Assert.Equal((int)(10 * 100 * 0.7f), MainManager.I.Cash);
    }

    //---------------------------------------------------------------- rules the jobs rest on

    [Fact]
    public void EndlessStages_FollowTheLastStageData_EveryFifthIsABossStage()
    {
        StartGaming();
        Tap("UiMainDebug.PushMuteki");
        // Planet 4 with the timer at 0.05 warps straight to planet 5, which must be a boss stage
        // with a boss among the live enemies.
        Host.Set(MainManager.I, "m_CurrentStageNo", 4);
        Host.Set(MainManager.I, "m_StageTimer", 0.05f);
        WaitUntil(() => MainManager.I.CurrentStageNo == 5 && MainFlow.I.IsGaming, 10f);
        Assert.True(StageMgr.I.GetCurrentStageData.IsBossStage);
        Assert.Contains(LiveEnemies(), e => CommonDefine.IsBoss(e.MyEnmeyNo));
    }

    [Fact]
    public void RentedShip_AWeaponBelowTheShipThatBreaksFreesItsOwnSlotOnly()
    {
        StartGaming();
        GameArchive.I.SetShipType(SHIP_TYPE.SingleVirtical);     // rented: a SingleShot above the ship, a DubbleShot below
        // Replaying makes the new run start with the rented ship's weapons.
        Tap("MainFlow.PushPause");
        Host.Command("wait 1");
        Tap("UiPause.PushReplay");
        WaitUntil(() => OnMain() && MainFlow.I.IsGaming, 20f);
        Tap("UiMainDebug.PushMuteki");
        Tap("UiMainDebug.PushNoDeathEnemy");
        QuietStage();
        StageMgr.I.DisableStageBomb();
        // The grid is flattened: cell k is row k / columns and column k % columns, so with 5
        // columns k = 7 is row 1, column 2. Exactly one cell may hold a DubbleShot, and the
        // expected grid is a copy with only that cell cleared.
        int[,] have = Get<int[,]>(MainManager.I, "m_HaveWeapon");
        int[,] expected = (int[,])have.Clone();
        int cell = Enumerable.Range(0, have.Length).Single(k => have[k / have.GetLength(1), k % have.GetLength(1)] == (int)WEAPON_TYPE.DubbleShot);
        expected[cell / have.GetLength(1), cell % have.GetLength(1)] = 0;

        // an enemy sitting on the lower weapon breaks it
        WeaponData lower = PlayerControler.I.GetComponentsInChildren<WeaponData>().Single(w => w.m_WeaponType == WEAPON_TYPE.DubbleShot);
        GameObject enemy = EnemyMgr.I.InstanceEnemy(EnemyNo.ZakoMoveAndStop, lower.transform.position);
        Host.Set(enemy.GetComponent<AiZakoMoveAndStop>(), "m_MoveSpeed", 0f);
        WaitUntil(() => lower == null, 10f);
        // The array compared here is the one read before the break, so the check only passes if
        // the game cleared the DubbleShot cell in that same array, leaving every other cell
        // unchanged.
        Assert.Equal(expected, have);
    }

    [Fact]
    public void WeaponGrid_AFullShipTakesNoMoreWeapons()
    {
        StartGaming();
        Tap("UiMainDebug.PushMuteki");
        QuietStage();                                        // no enemy wears the weapons down
        int max = MainManager.I.EquipWeaponMax;
        // The loop runs max + 1 times, each time placing an Engine on the first open slot: the
        // first max are set, and the last finds the ship full and stays unset.
        for (int i = 0; i <= max; i++)
        {
            WeaponSetter slot = PlayerControler.I.GetComponentsInChildren<WeaponSetter>().First(s => s.GetComponent<Collider2D>().enabled);
            // Created under the weapon parent at the slot's position, so the weapon lies on that
            // open slot.
            GameObject go = UnityEngine.Object.Instantiate(StageMgr.I.GetWeaponPrefab(WEAPON_TYPE.Engine), slot.transform.position, Quaternion.identity, StageMgr.I.m_WeaponParent);
            Host.Command("wait 0.1");
            Assert.Equal(i < max, go.GetComponent<WeaponData>().m_IsSet);
        }
        Assert.Equal(max, MainManager.I.EquipedWeaponNum);
        Assert.False(MainManager.I.CanEquip);
    }

    //---------------------------------------------------------------- helpers

    static void Kill(EnemyNo no)
    {
        GameObject enemy = EnemyMgr.I.InstanceEnemy(no, new Vector3(10f, 10f, 0f));
        // Damage of 99999 is meant to kill it at once, so the kill counts toward the stage score
        // straight away.
        enemy.GetComponent<EnemyCommonParam>().Damage(99999);
    }

    static int OpenSlots()
    {
        // A slot is open when the collider on its WeaponSetter is enabled.
        return PlayerControler.I.GetComponentsInChildren<WeaponSetter>().Count(s => s.GetComponent<Collider2D>().enabled);
    }

    static string StageScoreText()
    {
        return Get<UnityEngine.UI.Text>(MainManager.I, "m_StageScoreText").text;
    }
}
