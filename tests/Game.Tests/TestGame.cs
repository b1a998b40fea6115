using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Shared test helpers: one data folder, a first start, a restart, a start in the Dock, waiting for the game, taps, and what Scene_Main holds.
/// </summary>
public static class TestGame
{
    // LocalSaveData reads Application.persistentDataPath once per process (its static constructor), so every
    // test uses this one GAME_DATA_DIR, fixed before any test runs, and a first start empties it.
    public static readonly string DataDir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

    /// <summary>
    /// A module initializer runs before any test, so GAME_DATA_DIR is set before anything reads it.
    /// </summary>
    [ModuleInitializer]
    internal static void FixDataDir()
    {
        Directory.CreateDirectory(DataDir);
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", DataDir);
        // Running the static constructor now fixes the path while it points at DataDir.
        RuntimeHelpers.RunClassConstructor(typeof(LocalSaveData).TypeHandle);
    }

    /// <summary>A first start: no saved data, no settings, then the boot scene.</summary>
    public static void NewGame()
    {
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", DataDir);
        // Only the files at the top of the folder are deleted; subfolders stay.
        foreach (string file in Directory.GetFiles(DataDir)) File.Delete(file);
        Host.Boot();
    }

    /// <summary>The next start, with what the last one saved.</summary>
    public static void Restart()
    {
        Host.Boot();
    }

    public static string Scene
    {
        get { return SceneManager.GetActiveScene().name; }
    }

    /// <summary>Runs frames until done, at most the given seconds.</summary>
    public static void WaitUntil(Func<bool> done, float seconds)
    {
        // The budget is counted at 60 frames a second: 20 s allows up to 1200 steps.
        for (int i = 0; i < seconds * 60 && !done(); i++) Engine.Step();
        // Checked once more, so success on the last frame still passes; a failure shows the
        // screen.
        Assert.True(done(), "not reached within " + seconds + " s; screen: " + Host.Show());
    }

    /// <summary>Taps a button ([NAME/]Class.Method [ARG]), then runs a frame; a tap that reaches no live component fails.</summary>
    public static void Tap(string call)
    {
        // Split at the first space: "A.B 3" taps A.B with "3"; without a space the argument is
        // null.
        int space = call.IndexOf(' ');
        Assert.True(Host.Tap(space < 0 ? call : call.Substring(0, space), space < 0 ? null : call.Substring(space + 1)), "tap reached nothing: " + call);
        Engine.Step();
    }

    /// <summary>A player who has done both tutorials, with what earlier runs saved, starts the game and waits in the Dock.</summary>
    public static void StartInDock(Action<LocalDataMgr> earlierRuns = null)
    {
        NewGame();
        LocalDataMgr data = LocalDataMgr.I;
        data.m_TutorialData.m_TutoMain = true;
        data.m_TutorialData.m_TutoDock = true;
        if (earlierRuns != null) earlierRuns(data);
        // Each changed block is saved, so the restart reads it back from disk.
        data.Save(LOCAL_DATA.TutorialData);
        data.Save(LOCAL_DATA.GameData);
        data.Save(LOCAL_DATA.RankingData);
        Restart();
        WaitInDock();
    }

    public static void WaitInDock()
    {
        WaitUntil(() => Scene == "Scene_Dock" && DockFlow.I != null && DockFlow.I.IsCurrentState(DockFlow.State.Wait), 10f);
    }

    /// <summary>Scene_Main is up, with its MainFlow.</summary>
    public static bool OnMain()
    {
        return Scene == "Scene_Main" && MainFlow.I != null;
    }

    /// <summary>A first run: boots and waits for the Main tutorial's first page.</summary>
    public static void BootToMain()
    {
        NewGame();
        WaitUntil(() => OnMain() && UiMainTutorial.I.IsCurrentState(UiMainTutorial.State.Main), 20f);
    }

    /// <summary>A first run past the Main tutorial, playing planet 1 as laid out: no weapon fitted yet, the stage bomb still waiting.</summary>
    public static void StartGaming()
    {
        do
        {
            BootToMain();
            for (int i = 0; i < 3; i++) Tap("UiMainTutorial.PushOk");
            // Only 2 s are allowed here; after three pages play should already be on.
            WaitUntil(() => MainFlow.I.IsGaming, 2f);
        }
        // the ship coming out of the warp fitted a weapon lying in its way, or something on the ship's layer set the bomb off: start again
        while (MainManager.I.EquipedWeaponNum > 0 || !Get<Transform>(Get<StageBomb>(StageMgr.I, "m_StageBomb"), "m_SwitchTransf").gameObject.activeSelf);
    }

    /// <summary>Puts the ship at pos (on the stage's plane).</summary>
    public static void PlacePlayer(Vector3 pos)
    {
        // z is always 0, whatever the position passed in.
        PlayerControler.I.GetPlayerTransf.position = new Vector3(pos.x, pos.y, 0f);
    }

    /// <summary>No shooter or stage item lying on the stage and no other enemy on this planet (its groups count as started).</summary>
    public static void QuietStage()
    {
        foreach (Transform w in StageMgr.I.m_WeaponParent) UnityEngine.Object.Destroy(w.gameObject);
        StageMgr.I.m_VoyageStageItemIsEnable = false;   // the stage may put out an item again
        EnemyGroupData[] groups = StageMgr.I.GetCurrentStageData.m_EnemyGroups;
        // Groups marked as started do not spawn again on this planet.
        for (int i = 0; i < groups.Length; i++) groups[i].m_WasStarted = true;
        Engine.Step();
    }

    /// <summary>Flies the ship so that its right-hand slot lies on the weapon, until the weapon is fitted.</summary>
    public static WeaponData FitWeapon(WeaponData weapon)
    {
        PlacePlayer(weapon.transform.position - Vector3.right);   // the slot right of the ship's centre
        WaitUntil(() => weapon.m_IsSet, 1f);
        return weapon;
    }

    /// <summary>Drops a weapon of that kind on the stage beside the ship and fits it.</summary>
    public static WeaponData FitWeapon(WEAPON_TYPE type)
    {
        // Three units to the right; FitWeapon then moves the ship 2 units right so its right-hand
        // slot lies on the weapon.
        Vector3 pos = PlayerControler.I.GetPlayerTransf.position + new Vector3(3f, 0f, 0f);
        GameObject go = UnityEngine.Object.Instantiate(StageMgr.I.GetWeaponPrefab(type), pos, Quaternion.identity, StageMgr.I.m_WeaponParent);
        return FitWeapon(go.GetComponent<WeaponData>());
    }

    /// <summary>The enemies out on the stage.</summary>
    public static EnemyCommonParam[] LiveEnemies()
    {
        return Get<Transform>(EnemyMgr.I, "m_EnemyParent").GetComponentsInChildren<EnemyCommonParam>();
    }

    /// <summary>The cash drops out on the stage.</summary>
    public static Transform[] ActiveMoney()
    {
        // Every active SpriteRenderer under the money parent counts as a drop; inactive, pooled
        // ones are left out.
        return Get<Transform>(MainManager.I, "m_MoneyParent").GetComponentsInChildren<SpriteRenderer>().Select(s => s.transform).ToArray();
    }

    /// <summary>Reads a (private) field, as the inspector would show it.</summary>
    public static T Get<T>(object target, string field)
    {
        // GetField does not return private fields declared on base classes, so each base type is
        // searched in turn.
        for (Type t = target.GetType(); t != null; t = t.BaseType)
        {
            var f = t.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (f != null) return (T)f.GetValue(target);
        }
        // A field found on no type fails with its name.
        throw new ArgumentException(field);
    }
}
