using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static TestGame;

// Scene_Main, the Voyage and Towards Terra modes: each run entered from the Dock, played through the game's own code.
public class ModesTests
{
    /// <summary>
    /// Points in Scene_Dock that the ship is moved onto to leave for each mode.
    /// </summary>
    static readonly Vector2 DockVoyage = new Vector2(10.5f, -10f);
    /// <summary>
    /// The Terra exit's middle; a point left of it picks the short course, a point right of it the
    /// long one.
    /// </summary>
    static readonly Vector2 DockTerra = new Vector2(0f, -10f);

    //---------------------------------------------------------------- jobs

    [Fact]
    public void Voyage_FreeFlight_EventsInTurn_RescueTreasureBountyNova_LastLifeEndsWithHighScoreSaved()
    {
        EnterFromDock(DockVoyage, 10, d => d.m_TutorialData.m_TutoRescue = d.m_TutorialData.m_TutoTreasure = true);   // both tutorial pages seen
        Assert.Equal(MODE.Voyage, GameArchive.I.CurrentMode);
        Assert.Contains("Take a Voyage", Host.Show());
        Tap("UiMainDebug.PushMuteki");
        NothingThatScores();

        // no walls: the ship flies where it likes, asteroids drift in, enemies keep coming
        Assert.False(MainBinder.I.m_WallObj.gameObject.activeSelf);
        Host.Command("wait 1");
        Assert.True(Asteroids().Length >= 2);
        Assert.NotEmpty(LiveEnemies());
        PlacePlayer(new Vector3(150f, -220f, 0f));
        Host.Command("wait 1");
        // Nothing pulls the ship back from a point this far out.
        Assert.Equal(new Vector2(150f, -220f), (Vector2)PlayerControler.I.GetPlayerTransf.position);

        // the first event comes after 45 s
        WaitUntil(() => Pods().Length + Treasures().Length + Pirates().Length > 0 || LiveEnemies().Any(e => CommonDefine.IsBoss(e.MyEnmeyNo)), 50f);
        // Whatever the first event put out is removed, so the spawns below are the only pod and
        // the only treasure.
        foreach (RescuePod p in Pods()) UnityEngine.Object.Destroy(p.gameObject);
        foreach (Treasure t in Treasures()) UnityEngine.Object.Destroy(t.gameObject);
        Engine.Step();
        NothingThatScores();

        // rescue: into the pod's signal, 5 s for each human, then fly into each one
        int score = MainManager.I.Score, cash = MainManager.I.Cash, rescued = LocalDataMgr.I.m_GameData.m_RescueNum;
        StageMgr.I.SpawnRescuePod();
        Engine.Step();
        RescuePod pod = Pods().Single();
        // While a pod is out, the Voyage sensor shows an effect pointing to it.
        Assert.NotEmpty(MainBinder.I.m_VoyageSensorTransf.GetComponentsInChildren<WeaponSensorEffect>());
        PlacePlayer(pod.transform.position + new Vector3(1f, 0f, 0f));   // in its signal, clear of where the humans come down (5 to 20 away)
        // Four humans at 5 s each make 20 s, plus 2 s of drift and a second of slack.
        Host.Command("wait 23");              // one comes out every 5 s and drifts off for 2 s
        Human[] humans = pod.GetComponentsInChildren<Human>();
        Assert.Equal(4, humans.Length);
        foreach (Human h in humans)
        {
            PlacePlayer(h.transform.position);
            Host.Command("wait 0.1");
        }
        Assert.Equal(rescued + 4, LocalDataMgr.I.m_GameData.m_RescueNum);
        Assert.Equal(score + 4 * CommonDefine.HUMAN_SCORE_VALUE, MainManager.I.Score);
        Host.Command("wait 0.5");
        Assert.True(pod == null);
        CollectMoney();
        // Each human drops 6 coins of HUMAN_VALUE / 6 (integer division): 4 × 6 = 24 drops.
        Assert.Equal(cash + 24 * (CommonDefine.HUMAN_VALUE / 6), MainManager.I.Cash);

        // treasure: far away, its sensor points the way; flying into it pays and brings enemies
        score = MainManager.I.Score;
        cash = MainManager.I.Cash;
        StageMgr.I.SpawnTreasure();
        Engine.Step();
        Treasure treasure = Treasures().Single();
        // It spawns more than 200 units from the ship.
        Assert.True(Vector2.Distance(treasure.transform.position, PlayerControler.I.GetPlayerTransf.position) > 200f);
        PlacePlayer(treasure.transform.position);
        Host.Command("wait 0.5");
        Assert.True(treasure == null);
        Assert.Equal(score + CommonDefine.VOYAGE_TREASURE_SCORE, MainManager.I.Score);
        CollectMoney();
        // Twenty-five coins of VOYAGE_TREASURE_REWARD / 25 each, rounded down by integer division.
        Assert.Equal(cash + 25 * (CommonDefine.VOYAGE_TREASURE_REWARD / 25), MainManager.I.Cash);

        // bounty: the pirate flees; shot down, it drops the reward
        AiPirate[] earlier = Pirates();
        StageMgr.I.SpawnPirate();
        Engine.Step();
        // Pirates already out are left aside, so this is the one just spawned.
        AiPirate pirate = Pirates().Except(earlier).Single();
        Vector3 from = pirate.transform.position;
        Host.Command("wait 3");
        // After 3 s it is farther from the ship than where it started.
        Assert.True(Vector2.Distance(pirate.transform.position, PlayerControler.I.GetPlayerTransf.position)
            > Vector2.Distance(from, PlayerControler.I.GetPlayerTransf.position));
        cash = MainManager.I.Cash;
        pirate.GetComponent<EnemyCommonParam>().Damage(99999);
        CollectMoney();
        // Twenty coins of VOYAGE_BOUNTY_REWARD / 20 each.
        Assert.Equal(cash + 20 * (CommonDefine.VOYAGE_BOUNTY_REWARD / 20), MainManager.I.Cash);

        // a supernova swells; the ship caught in it loses its last life, and the run (its resurrection spent) ends
        score = MainManager.I.Score;
        Host.Set(MainManager.I, "m_PlayerRemain", 0);
        Host.Set(MainManager.I, "m_CanResurrection", false);
        // Novas already out are left aside, so only the new one is found.
        Supernova[] before = Host.Live<Supernova>().ToArray();
        StageMgr.I.SpawnNovaVoyage();
        Engine.Step();
        Supernova nova = Host.Live<Supernova>().Except(before).Single();
        // Five units from its centre, inside the blast as it swells.
        PlacePlayer(nova.transform.position + new Vector3(5f, 0f, 0f));
        Tap("UiMainDebug.PushMuteki");        // vulnerable only there, away from the enemies that followed the ship
        WaitUntil(() => MainFlow.I.IsCurrentState(MainFlow.State.Result), 5f);
        Host.Command("wait 6");
        Assert.Contains("VOYAGE RUSULT", Host.Show());
        Assert.Equal(score, LocalDataMgr.I.m_RankingData.NewHighYoyageScore);

        // the nova gone, its blast flickers no more
        Collider2D blast = nova.GetComponent<Collider2D>();
        UnityEngine.Object.Destroy(nova.gameObject);
        Engine.Step();
        // The blast's state right after the nova is gone; it must be the same a second later.
        bool on = blast.enabled;
        Host.Command("wait 1");
        Assert.Equal(on, blast.enabled);
        TestGame.Restart();
        Assert.Equal(score, LocalDataMgr.I.m_RankingData.NewHighYoyageScore);
        // Rescues, like the record, are saved and survive the restart.
        Assert.Equal(rescued + 4, LocalDataMgr.I.m_GameData.m_RescueNum);
    }

    [Fact]
    public void TowardsTerra_TimerAndProgressBar_BonusCash_BossAtLastCheckpoint_ReachingTerraSavesTheTime()
    {
        EnterFromDock(DockTerra - new Vector2(1f, 0f), 5);      // left of the middle: the short course
        Assert.Equal(MODE.TowardsTerra, GameArchive.I.CurrentMode);
        Assert.Equal(TERRA_DISTANCE.Short, GameArchive.I.CurrentTerraDistance);
        Assert.Contains("Towards Terra", Host.Show());
        Tap("UiMainDebug.PushMuteki");
        NothingThatScores();
        Vector3 start = PlayerControler.I.GetPlayerTransf.position;
        Vector3 terra = MainBinder.I.m_TerraTranf.position;
        // The short course is 1000 units from start to Terra.
        Assert.Equal(1000f, Vector2.Distance(start, terra), 1);
        Assert.True(MainBinder.I.m_TerraWay.gameObject.activeSelf);

        Host.Command("wait 2");
        Assert.Equal(2f, MainManager.I.TerraTimer, 1);
        // The timer is shown floored to two decimals: 2.0166 shows as 2.01.
        Assert.Contains("StageTimerText: " + (Mathf.Floor(MainManager.I.TerraTimer * 100) / 100), Host.Show());
        float bar = TimerBar().fillAmount;
        Assert.Equal(0.96f, bar, 2);

        // along the way: the bar empties, each fifth of the way pays bonus cash
        int cash = MainManager.I.Cash;
        foreach (float way in new[] { 0.2f, 0.4f, 0.6f, 0.75f })
        {
            PlacePlayer(Vector3.Lerp(start, terra, way));
            Host.Command("wait 0.1");
            // The bar shrinks each time the ship gets closer.
            Assert.True(TimerBar().fillAmount < bar);
            bar = TimerBar().fillAmount;
            Assert.Contains("TERRA BONUS!", Host.Show());
            CollectMoney();
        }
        // Integer division twice: with a sum of 1000 over 5 checkpoints, a checkpoint pays 200 as
        // 20 coins of 10.
        int bonus = 20 * (CommonDefine.TERRA_BONUS_CASH_SUM / CommonDefine.SPAWN_TERRA_BONUS_CASH_NUM / 20);
        Assert.Equal(cash + 4 * bonus, MainManager.I.Cash);
        Assert.DoesNotContain(LiveEnemies(), e => CommonDefine.IsBoss(e.MyEnmeyNo));

        // the last checkpoint: the last bonus and the boss; Terra is not reached while it lives
        PlacePlayer(Vector3.Lerp(start, terra, 0.9f));
        Host.Command("wait 0.1");
        EnemyCommonParam boss = LiveEnemies().Single(e => CommonDefine.IsBoss(e.MyEnmeyNo));
        CollectMoney();
        Assert.Equal(cash + 5 * bonus, MainManager.I.Cash);
        PlacePlayer(terra);
        Host.Command("wait 2");
        // Standing on Terra does not end the run while the boss lives.
        Assert.True(MainFlow.I.IsGaming);
        WaitUntil(() => boss.m_CanMove, 5f);
        boss.Damage(boss.m_Hp);
        // The ship is already on Terra, so the boss's death ends the run at once.
        WaitUntil(() => MainFlow.I.IsCurrentState(MainFlow.State.Result), 1f);
        // Floored to two decimals, as the screen and the saved record show it.
        float time = Mathf.Floor(MainManager.I.TerraTimer * 100f) / 100f;
        Host.Command("wait 6");
        string screen = Host.Show();
        Assert.Contains("WELCOME BACK HERO", screen);
        Assert.Contains(time + " sec", screen);
        Assert.Contains("HIGH SCORE!", screen);

        TestGame.Restart();
        Assert.Equal(time, LocalDataMgr.I.m_RankingData.NewTerraHighScoreTime);
        // The long course's record is left as it was.
        Assert.Equal(999f, LocalDataMgr.I.m_RankingData.NewTerraLongHighScoreTime);
    }

    //---------------------------------------------------------------- rules the jobs rest on

    [Fact]
    public void TowardsTerra_LongCourseBringsTwoBosses_AWorseTimeIsNotSaved()
    {
        // Right of the middle picks the long course; a 1.5 s record means this run's time cannot
        // beat it.
        EnterFromDock(DockTerra + new Vector2(1f, 0f), 5, d => d.m_RankingData.NewTerraLongHighScoreTime = 1.5f);
        Assert.Equal(TERRA_DISTANCE.Long, GameArchive.I.CurrentTerraDistance);
        Tap("UiMainDebug.PushMuteki");
        NothingThatScores();
        Vector3 start = PlayerControler.I.GetPlayerTransf.position;
        Vector3 terra = MainBinder.I.m_TerraTranf.position;
        // The long course is 1500 units.
        Assert.Equal(1500f, Vector2.Distance(start, terra), 1);
        // Steps of an eighth, up to seven eighths, pass every checkpoint and bring both bosses.
        for (int i = 1; i <= 7; i++)
        {
            PlacePlayer(Vector3.Lerp(start, terra, 0.125f * i));
            Host.Command("wait 0.1");
        }
        EnemyCommonParam[] bosses = LiveEnemies().Where(e => CommonDefine.IsBoss(e.MyEnmeyNo)).ToArray();
        // One BossCircle and one BossSquare, in enum order.
        Assert.Equal(new[] { EnemyNo.BossCircle, EnemyNo.BossSquare }, bosses.Select(b => b.MyEnmeyNo).OrderBy(n => n));
        PlacePlayer(terra);
        WaitUntil(() => bosses.All(b => b.m_CanMove), 5f);
        bosses[0].Damage(bosses[0].m_Hp);
        Host.Command("wait 1");
        Assert.True(MainFlow.I.IsGaming);                        // one boss still lives
        bosses[1].Damage(bosses[1].m_Hp);
        WaitUntil(() => MainFlow.I.IsCurrentState(MainFlow.State.Result), 1f);
        Host.Command("wait 6");
        // A time worse than the record is not a high score, and it is not saved.
        Assert.DoesNotContain("HIGH SCORE!", Host.Show());
        TestGame.Restart();
        Assert.Equal(1.5f, LocalDataMgr.I.m_RankingData.NewTerraLongHighScoreTime);
    }

    //---------------------------------------------------------------- helpers

    /// <summary>A player with both tutorials done and that many planets survived starts the game and flies into a Dock exit.</summary>
    static void EnterFromDock(Vector2 exit, int planets, Action<LocalDataMgr> earlierRuns = null)
    {
        StartInDock(d =>
        {
            d.m_RankingData.NewSurvivePlanet = planets;
            if (earlierRuns != null) earlierRuns(d);
        });
        // Moving the dock ship onto the exit is what starts the mode.
        PlayerControlerDock.I.GetPlayerTransf.position = new Vector3(exit.x, exit.y, 0f);
        Engine.Step();
        WaitUntil(() => TestGame.Scene == "Scene_Main" && MainFlow.I != null && MainFlow.I.IsGaming, 20f);
    }

    /// <summary>No weapon lying about to be fitted (no shots, so no kills), no stage bomb in the way.</summary>
    static void NothingThatScores()
    {
        foreach (Transform w in StageMgr.I.m_WeaponParent) UnityEngine.Object.Destroy(w.gameObject);
        StageMgr.I.DisableStageBomb();
        Engine.Step();
    }

    /// <summary>Flies over every cash drop.</summary>
    static void CollectMoney()
    {
        // Three passes half a second apart also pick up coins that come out or spread late.
        for (int i = 0; i < 3; i++)
        {
            Host.Command("wait 0.5");
            foreach (Transform cash in ActiveMoney())
            {
                PlacePlayer(cash.position);
                // A frame on each coin lets the pickup happen before the ship moves on.
                Engine.Step();
            }
        }
        Assert.Empty(ActiveMoney());
    }

    static RescuePod[] Pods() { return Host.Live<RescuePod>().ToArray(); }
    static Treasure[] Treasures() { return Host.Live<Treasure>().ToArray(); }
    static AiPirate[] Pirates() { return Host.Live<AiPirate>().ToArray(); }

    static AsteroidMove[] Asteroids()
    {
        return Get<Transform>(StageMgr.I, "m_AsteroidParent").GetComponentsInChildren<AsteroidMove>();
    }

    static UnityEngine.UI.Image TimerBar()
    {
        return Get<UnityEngine.UI.Image>(MainManager.I, "m_TimerBarImage");
    }
}
