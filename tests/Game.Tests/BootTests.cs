/*
 * Boots a fresh game and follows it through Scene_Boot and Scene_GameStart into the first run,
 * then restarts it to check where a later launch goes and what survives on disk. Both tests change
 * state through the game's own managers (GameArchive, LocalDataMgr) and use TestGame.Restart as
 * the boundary between the in-memory values and what was actually written to TestGame.DataDir.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

// The start: saved data, the boot scene, first-run routing.
public class BootTests
{
    // What BinaryFormatter writes first (SerializationHeaderRecord): a plain serialization starts so
    static readonly byte[] PlainHeader = { 0x00, 0x01, 0x00, 0x00, 0x00, 0xFF, 0xFF, 0xFF, 0xFF };

    /// <summary>
    /// Compares only the first nine bytes. A file shorter than the header gives false, because Take
    /// yields the shorter sequence and SequenceEqual also compares lengths.
    /// </summary>
    static bool IsPlain(byte[] bytes)
    {
        return bytes.Take(PlainHeader.Length).SequenceEqual(PlainHeader);
    }

    [Fact]
    public void Launch_FirstRunGoesToMainOnSpaceTrucker_LaterRunGoesToDock()
    {
        TestGame.NewGame();
        Assert.Equal("Scene_Boot", TestGame.Scene);
        // Voyage is set before routing, yet the run must end in MODE.Main, so the first-run path
        // has to replace whatever mode was chosen.
        GameArchive.I.SetMode(MODE.Voyage);

        // Each hop gets at most 1.5 s of engine time, in order: boot, then GameStart, then the
        // tutorial run in Scene_Main.
        TestGame.WaitUntil(() => TestGame.Scene == "Scene_GameStart", 1.5f);
        TestGame.WaitUntil(() => TestGame.Scene == "Scene_Main", 1.5f);
        Assert.Equal(MODE.Main, GameArchive.I.CurrentMode);
        Assert.Equal(DIFFICULTY.SpaceTrucker, GameArchive.I.CurrentDifficulty);
        Assert.StartsWith("scene: Scene_Main", Host.Show());

        // the Dock tutorial done: the next start goes to the Dock
        LocalDataMgr.I.m_TutorialData.m_TutoDock = true;
        // The flag has to be saved before Restart; the next launch reads the file, not this
        // object. "wait 5" gives the routing time to leave Boot and GameStart.
        LocalDataMgr.I.Save(LOCAL_DATA.TutorialData);
        TestGame.Restart();
        Host.Command("wait 5");
        Assert.StartsWith("scene: Scene_Dock", Host.Show());
    }

    [Fact]
    public void SaveAndLoad_FirstStartHasInitialData_EachSavedFileIsEncrypted_RestartLoadsItBack()
    {
        TestGame.NewGame();
        Assert.Equal(3000, LocalDataMgr.I.m_GameData.m_Cash);
        Assert.Equal(0, LocalDataMgr.I.m_UpgradeData.RemainLv);

        // Cash goes from the initial 3000 to 2000, the value the restart must load back.
        GameArchive.I.GetLostCash(-1000);
        GameArchive.I.UpgradeLv(UPGRADE.Weapon, WEAPON_TYPE.Laser, 0);
        LocalDataMgr.I.m_RankingData.NewHighscore = 5000;
        LocalDataMgr.I.m_TutorialData.m_TutoMain = true;
        // Saves every LOCAL_DATA value except NONE; NONE is left out of the saves.
        foreach (LOCAL_DATA type in Enum.GetValues(typeof(LOCAL_DATA)).Cast<LOCAL_DATA>().Where(t => t != LOCAL_DATA.NONE))
        {
            LocalDataMgr.I.Save(type);
        }
        foreach (string file in new[] { "VERSION_NO", "RANKING_DATA", "GAME_DATA", "UPGRADE_DATA", "TUTORIAL_DATA" })
        {
            // The file name is the failure message, so a failing assertion names the file that
            // still starts with the plain header.
            Assert.False(IsPlain(File.ReadAllBytes(Path.Combine(TestGame.DataDir, file))), file);
        }

        // Everything checked after this line comes from the files written above, since Restart
        // rebuilds the managers.
        TestGame.Restart();
        Assert.Equal(2000, LocalDataMgr.I.m_GameData.m_Cash);
        Assert.Equal(1, GameArchive.I.GetUpgradeLv(UPGRADE.Weapon, WEAPON_TYPE.Laser, 0));
        Assert.Equal(5000, LocalDataMgr.I.m_RankingData.NewHighscore);
        Assert.True(LocalDataMgr.I.m_TutorialData.m_TutoMain);
    }
}
