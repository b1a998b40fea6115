using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The boot scene (build index 0): the managers that outlive scene changes, and LoadStart
/// </summary>
public static class SceneBoot
{
    public static void Build()
    {
        // GameArchive keeps its own object (DontDestroyOnLoad(gameObject))
        var archive = Host.Obj("GameArchive").AddComponent<GameArchive>();
        archive.m_PaletteArray = new[]
        {
            Palette(new Color(0.3f, 0.8f, 1f), new Color(0.1f, 0.1f, 0.25f), new Color(1f, 0.35f, 0.35f)),
            Palette(new Color(1f, 0.85f, 0.3f), new Color(0.2f, 0.1f, 0.1f), new Color(0.5f, 1f, 0.5f)),
            Palette(new Color(0.9f, 0.5f, 1f), new Color(0.05f, 0.15f, 0.1f), new Color(1f, 0.6f, 0.2f)),
        };
        var sprites = new List<Sprite>();
        foreach (WEAPON_TYPE type in Enum.GetValues(typeof(WEAPON_TYPE)))
        {
            sprites.Add(Resources.Load<Sprite>("Texture/Weapon/" + type));
        }
        archive.m_WeaponSprite = sprites.ToArray();

        // DontDestroyObj keeps the object that carries the other managers
        GameObject kept = Host.Obj("DontDestroyObj");
        kept.AddComponent<DontDestroyObj>();
        kept.AddComponent<LocalDataMgr>();
        kept.AddComponent<SoundMgr>();
        kept.AddComponent<MasterData>().SetWeaponParams();
        kept.AddComponent<UpgradeMaster>().SetTables();
        kept.AddComponent<SoundMaster>().SetSoundData();
        var reward = kept.AddComponent<AdMobReward>();
        reward.m_AndroidAppId = reward.m_IosAppId = "test-app";
        Host.Set(reward, "m_AndroidRewardAdUnitId", "test-reward-unit");
        Host.Set(reward, "m_IosRewardAdUnitId", "test-reward-unit");
        var inter = kept.AddComponent<AdMobInterstitial>();
        Host.Set(inter, "m_AndroidInterstitialAdUnitId", "test-interstitial-unit");
        Host.Set(inter, "m_IosInterstitialAdUnitId", "test-interstitial-unit");

        // The fade canvas of SceneSelecter and the CommonDialog text
        Transform canvas = Host.Obj("FadeCanvas", kept.transform).transform;
        var filter = Host.Obj("FadeFilter", canvas).AddComponent<Image>();
        filter.color = Color.black;
        filter.enabled = false;
        GameObject curtain = Host.Obj("FadeImage", canvas);
        curtain.AddComponent<Image>().color = Color.black;
        curtain.AddComponent<CanvasGroup>().alpha = 0f;
        var loadingText = Host.Obj("LoadingText", canvas).AddComponent<Text>();
        loadingText.text = "Now Loading...";
        var selecter = kept.AddComponent<SceneSelecter>();
        Host.Set(selecter, "m_FadeFilter", filter);
        Host.Set(selecter, "m_FadeImage", curtain.AddComponent<Fade>());
        Host.Set(selecter, "m_LodingText", loadingText);
        Host.Set(selecter, "m_LodingImage", Host.Obj("LoadingImage", canvas).AddComponent<Image>());
        Host.Set(kept.AddComponent<CommonDialog>(), "m_DialogText", Host.Obj("DialogText", canvas).AddComponent<Text>());

        Host.Obj("LoadStart").AddComponent<LoadStart>();
    }

    static PaletteData Palette(Color player, Color ground, Color enemy)
    {
        return new PaletteData { m_PlayerColor = player, m_GroundColor = ground, m_EnemyColor = enemy };
    }

    // One WeaponParam a WEAPON_TYPE, indexed by its value
    static void SetWeaponParams(this MasterData master)
    {
        var list = new List<WeaponParam>();
        foreach (WEAPON_TYPE type in Enum.GetValues(typeof(WEAPON_TYPE)))
        {
            var p = new WeaponParam { Damage = 10, MoveSpeed = 30 };
            switch (type)
            {
                case WEAPON_TYPE.None: p.Damage = 0; break;
                case WEAPON_TYPE.DubbleShot: p.Damage = 8; break;
                case WEAPON_TYPE.Laser: p.Damage = 4; break;
                case WEAPON_TYPE.Penetrate: p.Damage = 12; p.IsPanetrate = true; break;
                case WEAPON_TYPE.ShotGun: p.Damage = 6; p.MoveSpeed = 25; break;
                case WEAPON_TYPE.Way3: p.Damage = 7; break;
                case WEAPON_TYPE.Spike: p.Damage = 20; p.IsPanetrate = true; break;
                case WEAPON_TYPE.Mine: p.Damage = 30; p.MoveSpeed = 5; break;
                case WEAPON_TYPE.Missile: p.Damage = 25; p.MoveSpeed = 15; break;
                case WEAPON_TYPE.Armor: p.Damage = 0; break;
            }
            list.Add(p);
        }
        Host.Set(master, "m_WeaponParam", list);
    }

    // Every table has three levels; level 0 costs nothing and already has its value
    static void SetTables(this UpgradeMaster master)
    {
        Host.Set(master, "m_ShipsRemain", Table(1000, 2, 3, 4));
        Host.Set(master, "m_WeaponScaner", Table(1000, 30, 45, 60));
        Host.Set(master, "m_ShipsSize", Table(1500, 4, 6, 8));
        Host.Set(master, "m_BombNum", Table(1000, 1, 2, 3));
        Host.Set(master, "m_BombRange", Table(800, 1f, 1.25f, 1.5f));
        Host.Set(master, "m_BombTime", Table(800, 1f, 1.3f, 1.6f));
        Host.Set(master, "m_DroneType", Table(2000, 0, 2, 5));   // the kinds of CommonDefine.GetDroneTypeArray up to that tier
        Host.Set(master, "m_DroneEffect", Table(1500, 1f, 1.2f, 1.4f));
        Host.Set(master, "m_DroneSlot", Table(2000, 1, 2, 3));
        foreach (string name in new[] { "SingleShot", "DoubleShot", "PenetrateShot", "ShotGun", "Laser", "Way3Shot",
            "Mine", "SpikeShot", "EngineShot", "Missile", "Bouncy", "Armor" })
        {
            var weapon = new UpGradeValueAndCostWeapon
            {
                m_AppearRate = Table(2000, 0, 1, 2), // the rate itself comes from the table's length
                m_Value01 = Table(1200, 1f, 1.25f, 1.5f),
                m_Value02 = name == "Armor" ? Table(1200, 20, 30, 40) : Table(1200, 1f, 1.2f, 1.4f),
            };
            Host.Set(master, "m_Weapon" + name, weapon);
        }
    }

    // Value of each level; the cost to reach level i is baseCost * i * i
    static UpGradeValueAndCost[] Table(int baseCost, params float[] values)
    {
        var table = new UpGradeValueAndCost[values.Length];
        for (int i = 0; i < values.Length; i++)
        {
            table[i] = new UpGradeValueAndCost { Value = values[i], Cost = baseCost * i * i };
        }
        return table;
    }

    // One BgmData a BgmType and one SeData a SeType, indexed by their values
    static void SetSoundData(this SoundMaster master)
    {
        var bgm = new List<BgmData>();
        foreach (BgmType type in Enum.GetValues(typeof(BgmType)))
        {
            bgm.Add(new BgmData { Type = type, BaseVol = 0.8f, Isloop = type != BgmType.Result });
        }
        var se = new List<SeData>();
        foreach (SeType type in Enum.GetValues(typeof(SeType)))
        {
            se.Add(new SeData { Type = type, BaseVol = 1f });
        }
        Host.Set(master, "m_BgmData", bgm.ToArray());
        Host.Set(master, "m_SeData", se.ToArray());
    }
}
