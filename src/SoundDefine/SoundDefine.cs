/*
 * Builds sound resource paths from a folder prefix and the enum member's name, so clip asset names
 * must match enum names exactly. It also provides the player's selected BGM list.
 */
using UnityEngine;
using System.Collections.Generic;

public static class SoundDefine
{
    public static string GetBgmPath(BgmType _type)
    {
        return ResourcePath.GetPath(ResourcePath.RESOURCE_TYPE.BgmClip) + _type.ToString();
    }
    public static string GetEnvClipPath(EnvSoundType _type)
    {
        return ResourcePath.GetPath(ResourcePath.RESOURCE_TYPE.EnvClip)+ _type.ToString();
    }

    public static List<int> GetSelectedBgms()
    {
        List<int> selectedNoList = LocalDataMgr.I.m_GameData.m_SelectedMusicList;
        // An empty saved selection is filled with the default tracks before returning. The list is
        // the one stored in game data, so this change persists there rather than in a copy.
        if (selectedNoList.Count <= 0)
        {
            selectedNoList.Add((int)BgmType.Stage_1_Normal);
            selectedNoList.Add((int)BgmType.Stage_15_Easy);
            selectedNoList.Add((int)BgmType.Stage_15_Normal);
            selectedNoList.Add((int)BgmType.Stage_15_Hard);
            selectedNoList.Add((int)BgmType.Stage_25_Easy);
            selectedNoList.Add((int)BgmType.Stage_25_Normal);
            selectedNoList.Add((int)BgmType.Stage_25_Hard);
            selectedNoList.Add((int)BgmType.Stage_Over_Easy);
            selectedNoList.Add((int)BgmType.Stage_Over_Normal);
            selectedNoList.Add((int)BgmType.Stage_Over_Hard);
            selectedNoList.Add((int)BgmType.Voyage);
            selectedNoList.Add((int)BgmType.Boss_1_Easy);
            selectedNoList.Add((int)BgmType.Boss_1_Normal);
        }
        return selectedNoList;
    }
}
