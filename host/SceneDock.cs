using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scene_Dock: the objects of the Dock scene, built in code, their fields set as the scene sets them.
/// World layout (units; the ship starts at 0,0 and flies inside -20..20 × -12..12):
///   y = +10: upgrade sensors Ship, Bomb, Drone, then the 12 weapons SingleShot..Armor, x = -17.5 .. 17.5 every 2.5
///   y = -10: random garage, 3 select garages, warp holes SpaceTrucker, Terra (x = 0, 3 wide), StarFighter,
///            GaracticAce (locked), Voyage, random support, gift, x = -17.5 .. 17.5 every 3.5
/// To fly: `touch 180 640`, then `move` the finger by (dx, dy) pixels: the ship flies that way, at 5 units/s when
/// the finger is 100 px away (e.g. `move 261.4 581.9` heads for the random support at 14,-10, reached in 3.5 s).
/// To turn: a finger on the right half, e.g. `touch 540 640`, `move 640 640` turns the ship to the right.
/// </summary>
public static class SceneDock
{
    static Transform s_Ui;

    public static void Build()
    {
        Transform world = Host.Obj("Dock").transform;
        s_Ui = Host.Obj("Canvas").transform;

        // the ship: moved by PlayerControlerDock, its collider sets off every trigger in the Dock
        GameObject ship = Host.Obj("Player", world);
        ship.tag = "Player";
        ship.AddComponent<Rigidbody2D>();
        ship.AddComponent<CircleCollider2D>();
        Transform body = Host.Obj("Body", ship.transform).transform;
        PlayerControlerDock player = ship.AddComponent<PlayerControlerDock>();
        Host.Set(player, "m_PlayerMoveTransf", ship.transform);
        Host.Set(player, "m_PlayerRotateTransf", body);
        Host.Set(player, "m_MinPos", Host.Obj("MinPos", world, -20f, -12f).transform);
        Host.Set(player, "m_MaxPos", Host.Obj("MaxPos", world, 20f, 12f).transform);

        GameObject touch = Host.Obj("Touch");
        TouchController left = Host.Stick(touch.transform, SIDE.LEFT, true);
        TouchController right = Host.Stick(touch.transform, SIDE.RIGHT, true);
        MultiTouchReciever reciever = touch.AddComponent<MultiTouchReciever>();
        Host.Set(reciever, "m_LeftCont", left);
        Host.Set(reciever, "m_RightCont", right);

        // upgrade sensors
        Sensor(world, -17.5f, UPGRADE.Ship, WEAPON_TYPE.None);
        Sensor(world, -15f, UPGRADE.Bomb, WEAPON_TYPE.None);
        Sensor(world, -12.5f, UPGRADE.Drone, WEAPON_TYPE.None);
        for (int i = 1; i <= 12; i++)
        {
            Sensor(world, -12.5f + 2.5f * i, UPGRADE.Weapon, (WEAPON_TYPE)i);
        }

        // garages, exits, support, gift
        DockGarage rental = Garage(world, "RandomGarage", -17.5f, body);
        DockGarage[] select = { Garage(world, "Garage1", -14f, body), Garage(world, "Garage2", -10.5f, body), Garage(world, "Garage3", -7f, body) };
        WarpHole(world, -3.5f, DIFFICULTY.SpaceTrucker);
        Lockable<DockObjTerra>(world, 0f, "Towards Terra", 3f);
        WarpHole(world, 3.5f, DIFFICULTY.StarFighter);
        GameObject ace = WarpHole(world, 7f, DIFFICULTY.GaracticAce);
        UnlockWarp unlock = ace.AddComponent<UnlockWarp>();
        Host.Set(unlock, "m_LockText", Mesh("GaracticAce locked", ace.transform, ""));
        Host.Set(unlock, "m_WarpHoleSpriteR", ace.AddComponent<SpriteRenderer>());
        Host.Set(unlock, "m_TriggerColl", ace.GetComponent<Collider2D>());
        Lockable<DockObjVoyage>(world, 10.5f, "Voyage", 1f);
        Trigger(world, "RandomSupport", 14f, -10f).AddComponent<RandomSupportObj>();

        GameObject giftObj = Trigger(world, "Gift", 17.5f, -10f);
        GameObject giftUi = Host.Obj("GiftUi", s_Ui);
        giftUi.SetActive(false);
        GiftObj gift = giftObj.AddComponent<GiftObj>();
        Host.Set(gift, "m_GiftObj", Host.Obj("Present", giftObj.transform));
        Host.Set(gift, "m_GiftUi", giftUi);
        Host.Set(gift, "m_CahText", Host.Txt("GiftCash", giftUi.transform, ""));
        Host.Set(gift, "m_Coll", giftObj.GetComponent<Collider2D>());

        // records drifting across the Dock
        GameObject score = Host.Obj("ScoreViewer", world, -5f, 4f);
        DockScoreViewer viewer = score.AddComponent<DockScoreViewer>();
        foreach (string f in new[] { "m_SurvivalScoreText", "m_VoyageScoreText", "m_TerraScoreText", "m_SurvivalPlanetScoreText", "m_RescueText", "m_BossText" })
        {
            Host.Set(viewer, f, Mesh(f.Substring(2), score.transform, ""));
        }
        Host.Set(viewer, "m_OtherText", new TextMesh[] { Mesh("Records", score.transform, "RECORDS") });
        GameObject child = Host.Obj("Child", score.transform);
        child.SetActive(false);
        Host.Set(viewer, "m_Child", new GameObject[] { child });
        Host.Set(viewer, "m_StartPos", new Vector3(-5f, 4f, 0f));
        Host.Set(viewer, "m_EndPos", new Vector3(5f, 4f, 0f));

        // the panel fade and the UI
        GameObject fadeObj = Host.Obj("DockPanelFade", s_Ui);
        fadeObj.AddComponent<CanvasGroup>();
        Fade fade = fadeObj.AddComponent<Fade>();

        DockFlow flow = Host.Obj("DockFlow").AddComponent<DockFlow>();
        Host.Set(flow, "m_CashText", Host.Txt("Cash", s_Ui, ""));
        Host.Set(flow, "m_HighscoreText", Host.Txt("Highscore", s_Ui, ""));
        Host.Set(flow, "m_WeaponMaterial", Resources.Load<Material>("Material/Weapon"));
        Host.Set(flow, "m_BulletMaterial", Resources.Load<Material>("Material/Bullet"));
        Host.Set(flow, "m_DockBaseSpriteR", world.gameObject.AddComponent<SpriteRenderer>());
        Host.Set(flow, "m_Touch", reciever);
        Host.Set(flow, "m_LeftTouch", left);
        Host.Set(flow, "m_RightTouch", right);
        flow.m_DockPanelFade = fade;
        Host.Set(flow, "m_ShipNameTextMesh", Host.Txt("ShipName", s_Ui, ""));
        Host.Set(flow, "m_RentalGarage", rental);
        Host.Set(flow, "m_SelectRentalGarage", select);

        BuildUpgrade();
        BuildSetting();

        UiRandomSupport support = Host.Obj("UiRandomSupport", s_Ui).AddComponent<UiRandomSupport>();
        Transform supportPanel = Host.Obj("Panel", support.transform).transform;
        supportPanel.localScale = Vector3.zero;
        Host.Set(support, "m_MainPanel", supportPanel);
        Host.Set(support, "m_CancelImage", Img("Cancel", support.transform));
        Host.Set(support, "m_SupportText", Host.Txt("SupportText", supportPanel, ""));
        Host.Set(support, "m_WatchButtonObj", Host.Txt("WatchButton", supportPanel, "WATCH VIDEO").gameObject);
        Host.Set(support, "m_DetailTextObj", Host.Txt("Detail", supportPanel, "Watch a video to attach a random support module to your ship!").gameObject);
        Host.Set(support, "m_ResultText", Host.Txt("Result", supportPanel, ""));

        UiTutoDock tuto = Host.Obj("UiTutoDock", s_Ui).AddComponent<UiTutoDock>();
        Host.Set(tuto, "m_TutoDockObj", Host.Page("TutoDock", s_Ui, "Welcome to the Dock: fly into the objects to upgrade, rent ships and warp out."));
        Host.Set(tuto, "m_FirstRecommendObj", Host.Page("FirstRecommend", s_Ui, "Let's upgrade!"));

        UiDockDebug debug = Host.Obj("UiDockDebug", s_Ui).AddComponent<UiDockDebug>();
        Host.Set(debug, "m_MainPanel", Host.Page("DebugPanel", s_Ui, "DEBUG"));
        Host.Set(debug, "m_DebugButtonCanves", debug.gameObject.AddComponent<CanvasGroup>());

        UiMainPlayerLog log = Host.Obj("UiMainPlayerLog", s_Ui).AddComponent<UiMainPlayerLog>();
        Text logText = Host.Txt("Log", log.transform, "");
        logText.gameObject.SetActive(false);
        Host.Set(log, "m_LogText", logText);
        Host.Set(log, "m_TextRectTransf", logText.rectTransform);
    }

    // UiUpgrade: one setter a panel (ship, bomb, drone, each weapon), three rows of cost, level and button; the unlock panel
    static void BuildUpgrade()
    {
        UiUpgrade ui = Host.Obj("UiUpgrade", s_Ui).AddComponent<UiUpgrade>();
        Transform all = Host.Obj("AllMainPanel", ui.transform).transform;
        all.localScale = Vector3.zero;
        Image cancel = Img("Cancel", ui.transform);
        cancel.enabled = false;
        Host.Set(ui, "m_AllMainPanel", all);
        Host.Set(ui, "m_CancelImage", cancel);
        Host.Set(ui, "m_UpgradeShipSetter", SetterData(all, UPGRADE.Ship, WEAPON_TYPE.None));
        Host.Set(ui, "m_UpgradeBombSetter", SetterData(all, UPGRADE.Bomb, WEAPON_TYPE.None));
        Host.Set(ui, "m_UpgradeDroneSetter", SetterData(all, UPGRADE.Drone, WEAPON_TYPE.None));

        int n = System.Enum.GetValues(typeof(WEAPON_TYPE)).Length;
        UpgradeWeaponUiData[] weapons = new UpgradeWeaponUiData[n];
        UnlockTexts[] texts = new UnlockTexts[n];
        for (int i = 0; i < n; i++)
        {
            WEAPON_TYPE type = (WEAPON_TYPE)i;
            weapons[i] = i == 0 ? new UpgradeWeaponUiData() : SetterData(all, UPGRADE.Weapon, type);
            texts[i] = new UnlockTexts();
            texts[i]._type = type;
            texts[i].m_Unlock = new[] { type + " を解放", "Unlock " + type };
            texts[i].m_Detail = new[] { type + " が戦場に現れるようになります", type + " will appear in battle" };
        }
        Host.Set(ui, "m_UpgradeWeaponUiSetter", weapons);
        Host.Set(ui, "m_UnlockTextsCache", texts);

        Transform unlock = Host.Obj("UnlockPanel", ui.transform).transform;
        unlock.localScale = Vector3.zero;
        Host.Set(ui, "m_UnlockPanelTranf", unlock);
        Host.Set(ui, "m_WeaponIcon", Img("WeaponIcon", unlock));
        Host.Set(ui, "m_UnlockText", Host.Txt("UnlockText", unlock, ""));
        Host.Set(ui, "m_DetailText", Host.Txt("DetailText", unlock, ""));
        Host.Set(ui, "m_UnlockCostText", Host.Txt("UnlockCost", unlock, ""));
    }

    static UpgradeWeaponUiData SetterData(Transform parent, UPGRADE upgrade, WEAPON_TYPE weapon)
    {
        string name = upgrade == UPGRADE.Weapon ? weapon.ToString() : upgrade.ToString();
        GameObject obj = Host.Obj(name, parent);
        Text[] costs = new Text[3];
        GameObject[] lvs = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            Transform row = Host.Obj("Row" + i, obj.transform).transform;
            // the row's button is named as its cost shows, e.g. BombRange: `tap BombRange/UpgradeButton.PushedUpgrade`
            string element = name + (upgrade == UPGRADE.Ship ? ((UPGRADE_SHIP)(i + 1)).ToString() : upgrade == UPGRADE.Bomb ? ((UPGRADE_BOMB)(i + 1)).ToString() : i.ToString());
            costs[i] = Host.Txt(element + " cost", row, "");
            // the level pips stay active when their setter is hidden: SetLevelObj counts only active Images
            lvs[i] = Host.Obj("Lv", Host.Obj(name + "Lv" + i, parent).transform);
            Img("Lv1", lvs[i].transform);
            UpgradeButton button = Host.Obj(element, row).AddComponent<UpgradeButton>();
            Host.Set(button, "m_UpgradeType", upgrade);
            Host.Set(button, "m_WeaponType", weapon);
            Host.Set(button, "m_UpgradeElementNo", i);
            Host.Set(button, "m_UpgradeShipType", upgrade == UPGRADE.Ship ? (UPGRADE_SHIP)(i + 1) : UPGRADE_SHIP.None);
            Host.Set(button, "m_UpgradeBombType", upgrade == UPGRADE.Bomb ? (UPGRADE_BOMB)(i + 1) : UPGRADE_BOMB.None);
        }
        UpgradeWeaponSetter setter = obj.AddComponent<UpgradeWeaponSetter>();
        Host.Set(setter, "m_UpgradeType", upgrade);
        Host.Set(setter, "m_WeaponType", weapon);
        Host.Set(setter, "m_CostText", costs);
        Host.Set(setter, "m_LvObjs", lvs);
        Host.Set(setter, "m_DamageText", upgrade == UPGRADE.Weapon ? Host.Txt(name + " damage", obj.transform, "") : null);
        obj.SetActive(false);
        UpgradeWeaponUiData data = new UpgradeWeaponUiData();
        data.m_type = weapon;
        data.m_UpgradeWeaponSetter = setter;
        return data;
    }

    static void BuildSetting()
    {
        SettingUI setting = Host.Obj("SettingUI", s_Ui).AddComponent<SettingUI>();
        Transform panel = Host.Obj("MainPanel", setting.transform).transform;
        panel.localScale = Vector3.zero;
        Image filter = Img("CancelFilter", setting.transform);
        filter.enabled = false;
        GameObject credit = Host.Page("CreditPanel", s_Ui, "Credits: planning, programming, art, music");
        Host.Set(setting, "m_MainPanel", panel);
        Host.Set(setting, "m_CancelFilter", filter);
        Host.Set(setting, "m_MainPanelCanvas", panel.gameObject.AddComponent<CanvasGroup>());
        Host.Set(setting, "m_CreditPanel", credit.transform);
        Host.Set(setting, "m_CreditCanvas", credit.AddComponent<CanvasGroup>());
        Slider bgm = Host.Obj("BgmSlider", panel).AddComponent<Slider>();
        Slider se = Host.Obj("SeSlider", panel).AddComponent<Slider>();
        bgm.onValueChanged.AddListener(v => setting.ChangedBgmVolByUser());
        se.onValueChanged.AddListener(v => setting.ChangedSeVolByUser());
        Host.Set(setting, "m_BgmSlider", bgm);
        Host.Set(setting, "m_SeSlider", se);
        Host.Set(setting, "m_FpsButtonText", Host.Txt("Fps", panel, ""));
        Host.Set(setting, "m_QualityButtonText", Host.Txt("Quality", panel, ""));
        Host.Set(setting, "m_LanguageButtonText", Host.Txt("Language", panel, ""));
        Host.Set(setting, "m_GameSpeedButton", Host.Txt("GameSpeed", panel, ""));
    }

    // ---- small shapes used above

    static GameObject Trigger(Transform world, string name, float x, float y, float width = 1f)
    {
        GameObject obj = Host.Obj(name, world, x, y);
        BoxCollider2D coll = obj.AddComponent<BoxCollider2D>();
        coll.size = new Vector2(width, 1f);
        coll.isTrigger = true;
        return obj;
    }

    static void Sensor(Transform world, float x, UPGRADE upgrade, WEAPON_TYPE weapon)
    {
        DockObjSensor sensor = Trigger(world, "Sensor" + (upgrade == UPGRADE.Weapon ? weapon.ToString() : upgrade.ToString()), x, 10f).AddComponent<DockObjSensor>();
        Host.Set(sensor, "m_Upgrade", upgrade);
        Host.Set(sensor, "m_WeaponType", weapon);
    }

    static DockGarage Garage(Transform world, string name, float x, Transform playerBody)
    {
        GameObject obj = Trigger(world, name, x, -10f);
        Collider2D coll = obj.GetComponent<Collider2D>();
        coll.enabled = false;
        GameObject ships = Host.Obj("Ships", obj.transform);
        GameObject text = Host.Obj("Text", obj.transform);
        ships.SetActive(false);
        text.SetActive(false);
        DockGarage garage = obj.AddComponent<DockGarage>();
        Host.Set(garage, "m_ShipsParent", ships.transform);
        Host.Set(garage, "m_TextObj", text);
        Host.Set(garage, "m_Coll", coll);
        Host.Set(garage, "m_ValueText", Mesh(name + "Price", text.transform, ""));
        Host.Set(garage, "m_PlayerWeaponParent", playerBody);
        return garage;
    }

    static GameObject WarpHole(Transform world, float x, DIFFICULTY difficulty)
    {
        GameObject obj = Trigger(world, "WarpHole" + difficulty, x, -10f);
        Host.Set(obj.AddComponent<DockObjWarpHole>(), "m_Difficulty", difficulty);
        return obj;
    }

    static void Lockable<T>(Transform world, float x, string name, float width) where T : MonoBehaviour
    {
        GameObject obj = Trigger(world, name, x, -10f, width);
        T exit = obj.AddComponent<T>();
        Host.Set(exit, "m_LockTextObj", Mesh(name + " locked", obj.transform, ""));
        Host.Set(exit, "m_UnlockTextObj", Mesh(name, obj.transform, "open"));
        Host.Set(exit, "m_TriggerColl", obj.GetComponent<Collider2D>());
    }

    static TextMesh Mesh(string name, Transform parent, string text)
    {
        TextMesh mesh = Host.Obj(name, parent).AddComponent<TextMesh>();
        mesh.text = text;
        return mesh;
    }

    static Image Img(string name, Transform parent)
    {
        return Host.Obj(name, parent).AddComponent<Image>();
    }
}
