/*
 * Builds the whole Main scene in code and wires every reference its runtime components need. Build
 * first sets the global 2D layer collision rules. It then creates the managers, the player ship,
 * input, the camera rig, the stage bounds and walls, the HUD and the panels, and the pooled
 * prefabs for weapons, bullets, cash, stage objects, enemies and effects. Last it hands all of
 * these to MainBinder, MainManager, StageMgr, EnemyMgr and EffectMgr. BuildBombsDronesItems and
 * BuildVoyageTerra run inside Build after the components they fill exist, so their calls must stay
 * after those lines. Data arrays are indexed by enum number, so each enum's values must run from 0
 * without gaps.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static Host;

/// <summary>
/// Scene_Main: the objects, prefabs and inspector data of the Main scene, built in code
/// </summary>
public static class SceneMain
{
    // The project's collision layers: money is picked up only by the money sensors,
    // the player's own shots pass the player's own ship and weapons.
    const int LayerMoney = 9, LayerMoneySensor = 10, LayerPlayerAttack = 11, LayerPlayer = 12;

    /// <summary>
    /// Every object is created before any reference to it is handed out, and the manager wiring
    /// comes last. Moving a Set call above the line that creates its value would use an unassigned
    /// local and fail to compile.
    /// </summary>
    public static void Build()
    {
        // Runs before anything else because it only changes Physics2D's global layer matrix.
        // Nothing on the built objects depends on it.
        SetCollisionMatrix();

        // ---- managers
        GameObject managers = Obj("Managers");
        // All six managers sit on one GameObject, so they share its lifetime and activation.
        MainFlow flow = managers.AddComponent<MainFlow>();
        MainManager main = managers.AddComponent<MainManager>();
        MainBinder binder = managers.AddComponent<MainBinder>();
        StageMgr stage = managers.AddComponent<StageMgr>();
        EnemyMgr enemyMgr = managers.AddComponent<EnemyMgr>();
        EffectMgr effectMgr = managers.AddComponent<EffectMgr>();

        // ---- player: the root moves (Rigidbody2D), "Body" turns and carries the sprite, the weapons and their slots
        GameObject player = Obj("Player");
        // The "Player" tag is set here; other code may look the ship up by this tag.
        player.tag = "Player";
        player.layer = LayerPlayer;
        // The Rigidbody2D on the root is what moves the ship. The collider below is solid (trigger
        // false), so the walls' box colliders stop it at the stage edge.
        player.AddComponent<Rigidbody2D>();
        Circle(player, 0.5f, false);
        PlayerControler playerCtrl = player.AddComponent<PlayerControler>();
        // Body is a child of the root, so turning Body turns the sprite, weapons, slots and money
        // sensor without turning the root.
        Transform body = Obj("Body", player.transform).transform;
        GameObject shipSprite = Obj("ShipSprite", body);
        shipSprite.AddComponent<SpriteRenderer>();
        // The weak point's 0.3 trigger radius is smaller than the ship's 0.5 solid circle, so a
        // hit must reach nearer the ship's centre than the hull does.
        GameObject weak = Obj("PlayerWeak", body);
        weak.layer = LayerPlayer;
        Circle(weak, 0.3f);
        weak.AddComponent<PlayerWeak>();
        // A trigger of radius 1 on the money-sensor layer. By SetCollisionMatrix only cash (layer
        // 9) meets it, so it pulls in cash from 1 unit away without touching anything else.
        MoneySensor(body, 1.0f);
        Transform weaponParent = Obj("Weapons", body).transform;
        Transform setterParent = Obj("WeaponSetters", body).transform;
        GameObject shield = Obj("Shield", body);
        shield.AddComponent<SpriteRenderer>();
        // The shield starts inactive; MainManager gets its transform as m_SieldTranf further down.
        shield.SetActive(false);
        // Fields handed to Set are named by string, so the compiler does not catch a renamed or
        // misspelled field. Each string must match the target component's field exactly.
        Set(playerCtrl, "m_PlayerMoveTransf", player.transform);
        Set(playerCtrl, "m_PlayerRotateTransf", body);

        // ---- input: left stick moves, right stick turns
        GameObject touch = Obj("MultiTouch");
        MultiTouchReciever reciever = touch.AddComponent<MultiTouchReciever>();
        // Both sticks hang under the MultiTouch object. The left one is stored as m_LeftCont and
        // the right as m_RightCont, matching the comment above.
        Set(reciever, "m_LeftCont", Stick(touch.transform, SIDE.LEFT, false));
        Set(reciever, "m_RightCont", Stick(touch.transform, SIDE.RIGHT, false));

        // ---- camera rig: follows the player, the perspective camera leans toward it
        GameObject rig = Obj("CameraRig");
        // The rig follows the player with a delay rate of 0.1. The background effect further down
        // uses 1, and drones use 0.05.
        FollowPos cameraFollow = Follow(rig, player.transform, 0.1f);
        GameObject cam = Obj("Main Camera", rig.transform);
        cam.tag = "MainCamera";
        // The camera sits 10 units behind the rig on z. With a 60° field of view this shows
        // 2·10·tan 30° ≈ 11.5 units of height on the z = 0 plane.
        cam.transform.localPosition = new Vector3(0f, 0f, -10f);
        Camera camera = cam.AddComponent<Camera>();
        // The camera is explicitly perspective, so the height it sees changes with its distance
        // and not with an orthographic size.
        camera.orthographic = false;
        camera.fieldOfView = 60f;
        MainCameraAct cameraAct = cam.AddComponent<MainCameraAct>();
        // MainCameraAct gets both its own transform and the player's, and m_Rate 0.5.
        // BuildVoyageTerra later adds the rig as a second target.
        Set(cameraAct, "m_CameraTransf", cam.transform);
        Set(cameraAct, "m_TargetTransf", player.transform);
        Set(cameraAct, "m_Rate", 0.5f);

        // ---- stage: bounds, walls, ground, parents
        Transform minMax = Obj("StageMinMax").transform;
        // MinPos (-20, -30) and MaxPos (20, 30) bound a 40 × 60 area; StageMgr gets both as
        // m_MinPos and m_MaxPos.
        Transform minPos = Obj("MinPos", minMax, -20f, -30f).transform;
        Transform maxPos = Obj("MaxPos", minMax, 20f, 30f).transform;
        Transform walls = Obj("Walls").transform;
        // Taking the numbers as x, y, width and height, the top wall is centred at y 31 with
        // height 2, so it spans 30 to 32 and its inner face meets MaxPos's y of 30. The side walls
        // at x ±21 with width 2 meet x ±20 the same way. Lengths of 42 and 64 overlap at the
        // corners, leaving no gap.
        Wall(walls, 0f, 31f, 42f, 2f);
        Wall(walls, 0f, -31f, 42f, 2f);
        Wall(walls, -21f, 0f, 2f, 64f);
        Wall(walls, 21f, 0f, 2f, 64f);
        // The ground's SpriteRenderer goes to StageMgr as m_GoundSprite.
        SpriteRenderer ground = Obj("Ground").AddComponent<SpriteRenderer>();
        Transform stageWeapons = Obj("StageWeapons").transform;
        Transform stageObjParent = Obj("StageObjects").transform;
        Transform spikes = Obj("Spikes").transform;
        Transform enemies = Obj("Enemies").transform;
        Transform bullets = Obj("Bullets").transform;
        Transform moneys = Obj("Money").transform;
        Transform effectsFree = Obj("Effects").transform;
        // The star effect and the warp ground mask start inactive; MainBinder receives both.
        GameObject mainStars = Obj("MainStarEffect");
        mainStars.AddComponent<RythmReciever>();
        mainStars.SetActive(false);
        // The warp particle system also goes into StageMgr's m_ChangeColorParticleArray.
        ParticleSystem warp = Obj("WarpEffect").AddComponent<ParticleSystem>();
        GameObject warpMask = Obj("WarpGroundMask");
        warpMask.AddComponent<SpriteRenderer>();
        warpMask.SetActive(false);

        // ---- background rhythm particles, following the player
        GameObject bg = Obj("BackGroundEffect");
        RythmParticle rythm = bg.AddComponent<RythmParticle>();
        // A delay rate of 1 is handed to FollowPos for the background, against 0.1 for the camera
        // rig.
        FollowPos bgFollow = Follow(bg, player.transform, 1f);
        // Prefabs made with Prefab are parented under Host.Prefabs() and not under a scene root,
        // so they serve as templates.
        GameObject rythmPrefab = Prefab("RythmSprite");
        rythmPrefab.AddComponent<SpriteRenderer>();
        Set(rythm, "m_Parent", Obj("BackGroundParticles").transform);
        Set(rythm, "m_Prefab", rythmPrefab);
        // Resources.Load gives null when no asset exists at the path, so a missing texture leaves
        // a null entry in the array.
        Set(rythm, "m_SpriteArray", new Sprite[] { Sprite("Texture/Rythm/Circle"), Sprite("Texture/Rythm/Square") });
        // m_MultiColor is a public field and is assigned directly, unlike the Set calls around it.
        rythm.m_MultiColor = new Color[] { Color.cyan, Color.magenta, Color.yellow };
        Set(rythm, "m_ReachTime", 3f);
        Set(rythm, "m_ReachSize", 30f);

        // ---- HUD (faded by MainBinder.m_MainUiFade)
        GameObject hud = Obj("MainUi");
        // The CanvasGroup lets the Fade component on the same object fade the whole HUD at once.
        hud.AddComponent<CanvasGroup>();
        Fade hudFade = hud.AddComponent<Fade>();
        GameObject scoreObj = Obj("StageScore", hud.transform);
        // The stage score starts as "0" and the stage rate as "1"; both sit under StageScore,
        // which MainBinder gets as m_StageScoreObj.
        Text stageScoreText = Txt("StageScoreText", scoreObj.transform, "0");
        Text stageRateText = Txt("StageRateText", scoreObj.transform, "1");
        Text scoreText = Txt("ScoreText", hud.transform, "0");
        GameObject directScore = Obj("DirectScore", hud.transform);
        // The direct score gets its own CanvasGroup so MainManager can fade it apart from the HUD.
        // It starts inactive, and its RainbowText starts disabled.
        CanvasGroup directScoreCanvas = directScore.AddComponent<CanvasGroup>();
        Text directScoreText = Txt("DirectScoreText", directScore.transform, "0");
        RainbowText rainbow = directScoreText.gameObject.AddComponent<RainbowText>();
        rainbow.enabled = false;
        directScore.SetActive(false);
        Text cashText = Txt("CashText", hud.transform, "0");
        Text bombText = Txt("BombNumText", hud.transform, "0");
        Text hpText = Txt("PlayerHpText", hud.transform, "0");
        Text supportText = Txt("SupportText", hud.transform, "");
        Text zoneText = Txt("ZoneText", hud.transform, "");
        GameObject timeBar = Obj("TimeBar", hud.transform);
        Image timerBar = timeBar.AddComponent<Image>();
        // The stage timer text starts inactive; MainManager gets it as m_StageTimerText.
        Text stageTimerText = Txt("StageTimerText", hud.transform, "");
        stageTimerText.gameObject.SetActive(false);
        GameObject weaponStatsObj = Obj("WeaponStats", hud.transform);
        UiWeaponStats weaponStats = weaponStatsObj.AddComponent<UiWeaponStats>();
        // SlotImage is a prefab that UiWeaponStats gets as m_SetImage, with the WeaponStats object
        // as the parent for its copies.
        GameObject slotImage = Prefab("SlotImage");
        slotImage.AddComponent<Image>();
        Set(weaponStats, "m_SetImage", slotImage);
        Set(weaponStats, "m_ImageParent", weaponStatsObj.transform);
        Transform droneButtons = Obj("DroneButtons", hud.transform).transform;
        GameObject logObj = Obj("PlayerLog", hud.transform);
        UiMainPlayerLog playerLog = logObj.AddComponent<UiMainPlayerLog>();
        Text logText = Txt("LogText", logObj.transform, "");
        // The log text starts inactive; UiMainPlayerLog gets both the Text and its RectTransform.
        logText.gameObject.SetActive(false);
        Set(playerLog, "m_LogText", logText);
        Set(playerLog, "m_TextRectTransf", logText.rectTransform);

        // ---- panels
        GameObject pauseObj = Obj("UiPause");
        UiPause pause = pauseObj.AddComponent<UiPause>();
        Transform pausePanel = Obj("PausePanel", pauseObj.transform).transform;
        // The pause panel starts at zero scale, so it is invisible while its object stays active.
        // The resurrection panel below starts the same way.
        pausePanel.localScale = Vector3.zero;
        Txt("PauseTitle", pausePanel, "PAUSE");
        Txt("Resume", pausePanel, "RESUME");
        Txt("Replay", pausePanel, "RETRY");
        Set(pause, "m_MainPanel", pausePanel);
        // The DOCK text gets a CanvasGroup, and that group, not the text, is what UiPause
        // receives.
        Set(pause, "m_DockButtonCanvas", Txt("DockButton", pausePanel, "DOCK").gameObject.AddComponent<CanvasGroup>());

        GameObject resObj = Obj("UiResurrection");
        UiResurrection resurrection = resObj.AddComponent<UiResurrection>();
        Transform resPanel = Obj("ResurrectionPanel", resObj.transform).transform;
        resPanel.localScale = Vector3.zero;
        Txt("ResurrectionTitle", resPanel, "CONTINUE?");
        Txt("WatchAd", resPanel, "WATCH VIDEO");
        Txt("NoAd", resPanel, "NO THANKS");
        Set(resurrection, "m_MainPanel", resPanel);

        GameObject tutoObj = Obj("UiMainTutorial");
        UiMainTutorial tutorial = tutoObj.AddComponent<UiMainTutorial>();
        // Each tutorial page is made by Page under the UiMainTutorial object. BuildVoyageTerra
        // adds two more pages to the same component.
        Set(tutorial, "m_TutoMainObj", Page("TutoMain", tutoObj.transform, "TUTORIAL 1/3: This is your ship. Fly with the left stick, turn with the right."));
        Set(tutorial, "m_TutoControlObj", Page("TutoControl", tutoObj.transform, "TUTORIAL 2/3: Weapons fire by themselves. Fly into a weapon to fit it to a free slot."));
        Set(tutorial, "m_TutoStageObj", Page("TutoStageObj", tutoObj.transform, "TUTORIAL 3/3: Shoot enemies, pick up cash, survive each planet."));

        GameObject debugObj = Obj("UiMainDebug");
        UiMainDebug debug = debugObj.AddComponent<UiMainDebug>();
        // The debug panel is a Page and the debug button an empty object with a CanvasGroup.
        // UiMainDebug also gets the player's weak point.
        GameObject debugPanel = Page("DebugPanel", debugObj.transform, "DEBUG");
        Set(debug, "m_MainPanel", debugPanel);
        Set(debug, "m_DebugButtonCanves", Obj("DebugButton", debugObj.transform).AddComponent<CanvasGroup>());
        Set(debug, "m_PlayerWeak", weak);

        // BuildResult is handed the camera rig's FollowPos, which it stores in UiResult as
        // m_CameraFollow.
        UiResult result = BuildResult(cameraFollow);

        // ---- prefabs: weapon slot, weapons, bullets, money, stage object, enemies, effects
        GameObject setter = Prefab("WeaponSetter");
        // The weapon slot is on the player layer with a 0.45 trigger, the same radius as a weapon
        // lying on the stage. By SetCollisionMatrix the player's attacks ignore it.
        setter.layer = LayerPlayer;
        Set(setter.AddComponent<WeaponSetter>(), "m_Coll", Circle(setter, 0.45f));

        // One BulletData and one weapon slot exist per WEAPON_TYPE value, including None. None
        // gets no weapon prefab, so weaponPrefabs[(int)WEAPON_TYPE.None] stays null.
        Array weaponTypes = Enum.GetValues(typeof(WEAPON_TYPE));
        GameObject[] weaponPrefabs = new GameObject[weaponTypes.Length];
        BulletData[] bulletData = new BulletData[weaponTypes.Length];
        foreach (WEAPON_TYPE t in weaponTypes)
        {
            // Each BulletData's m_BulletType is the weapon's number cast to PLAYER_BULLET. Kinds
            // that SetBullet never fills keep a null m_Prefab and a zero m_PoolNum.
            bulletData[(int)t] = new BulletData { m_BulletType = (PLAYER_BULLET)t };
            if (t != WEAPON_TYPE.None) weaponPrefabs[(int)t] = Weapon(t);
        }
        // bullets share the weapon's number (PLAYER_BULLET.SingleShot == WEAPON_TYPE.SingleShot)
        SetBullet(bulletData, WEAPON_TYPE.SingleShot, Bullet(WEAPON_TYPE.SingleShot), 40);
        SetBullet(bulletData, WEAPON_TYPE.DubbleShot, Bullet(WEAPON_TYPE.DubbleShot), 40);
        SetBullet(bulletData, WEAPON_TYPE.Penetrate, Bullet(WEAPON_TYPE.Penetrate), 20);
        SetBullet(bulletData, WEAPON_TYPE.Way3, Bullet(WEAPON_TYPE.Way3), 40);
        SetBullet(bulletData, WEAPON_TYPE.BouncyShot, Bullet(WEAPON_TYPE.BouncyShot), 20);
        // Mine and missile bullets have their own prefab builders instead of Bullet. Their pools
        // are 10, against 40 for the single, double and 3-way shots and 20 for penetrating and
        // bouncy ones.
        SetBullet(bulletData, WEAPON_TYPE.Mine, Mine(), 10);
        SetBullet(bulletData, WEAPON_TYPE.Missile, Missile(), 10);

        GameObject money = Prefab("Cash");
        // Cash is on layer 9, so by SetCollisionMatrix only the money sensors' layer meets it.
        money.layer = LayerMoney;
        money.AddComponent<SpriteRenderer>();
        Circle(money, 0.5f);

        GameObject stageObj = Prefab("StageObj");
        // The stage object prefab sits at (10, 15), inside the MinPos/MaxPos bounds. It is handed
        // to StageMgr as the one entry of m_StageObjArray.
        stageObj.transform.localPosition = new Vector3(10f, 15f, 0f);
        stageObj.tag = "StageObj";
        // LayerMask.NameToLayer needs a layer named StageWall in the project's tag and layer
        // settings. The walls and asteroids use the same name.
        stageObj.layer = LayerMask.NameToLayer("StageWall");
        stageObj.AddComponent<SpriteRenderer>();
        // A solid 4 × 4 box collider (not a trigger), so it blocks the ship's solid circle.
        stageObj.AddComponent<BoxCollider2D>().size = new Vector2(4f, 4f);
        stageObj.AddComponent<StageObj>();
        stageObj.AddComponent<StageObjHishiOneCorner>();

        Array enemyNos = Enum.GetValues(typeof(EnemyNo));
        EnemyData[] enemyData = new EnemyData[enemyNos.Length];
        foreach (EnemyNo no in enemyNos)
        {
            // Enemy returns null for None, RandomEnemy and Pirate. Those entries still exist but
            // get a pool of 0, so EnemyMgr's array stays indexable by every EnemyNo.
            GameObject prefab = Enemy(no);
            // Bosses get a pool of 2 and all other enemies with a prefab get 15. For example,
            // BossCircle gives 2, Zako 15 and RandomEnemy 0.
            int pool = prefab == null ? 0 : CommonDefine.IsBoss(no) ? 2 : 15;
            enemyData[(int)no] = new EnemyData { m_EnemyNo = no, m_EnemyPrefab = prefab, m_CanPoolNum = pool, m_PoolObjs = new List<GameObject>() };
        }

        Array effectTypes = Enum.GetValues(typeof(MAIN_EFFECT));
        EffectData[] effects = new EffectData[effectTypes.Length];
        foreach (MAIN_EFFECT e in effectTypes)
        {
            // Each effect prefab is named "Effect" plus the enum name, for example
            // EffectEnemyDeathCommon.
            GameObject prefab = Prefab("Effect" + e);
            prefab.AddComponent<ParticleSystem>();
            // Every effect uses the Free parent and no sound. Only the two enemy-death kinds get
            // true for the flag, and all share 8 as the last argument.
            effects[(int)e] = new EffectData(e, EffectMgr.EffectParent.Free, prefab, SeType.None,
                e == MAIN_EFFECT.EnemyDeathCommon || e == MAIN_EFFECT.EnemyDeathBoss, 8);
        }
        GameObject deathCircle = Prefab("DeathCircle");
        deathCircle.AddComponent<SpriteRenderer>();

        // the drone button and stage item prefabs: BuildBombsDronesItems fills them in
        GameObject droneButton = Prefab("DroneButton");
        GameObject stageItem = Prefab("StageItem");

        // ---- bombs: the player's and the stage's
        StageBomb playerBomb = Bomb("PlayerBomb", true);
        StageBomb stageBomb = Bomb("StageBomb", false);
        // Runs here because it needs main, binder, the HUD, the camera, both bombs and the two
        // empty prefabs. It sets MainManager's m_DroneDataArray itself.
        BuildBombsDronesItems(main, binder, hud.transform, camera, playerBomb, stageBomb, droneButton, stageItem);

        // ---- MainBinder
        binder.m_PlayerTransf = player.transform;
        binder.m_PlayerSpriteObj = shipSprite;
        binder.m_PlayerHp = hpText;
        binder.m_SpikeParentTranf = spikes;
        binder.m_MainCameraTransf = cam.transform;
        binder.m_WallObj = walls;
        binder.m_WarpEffect = warp;
        binder.m_ZoneText = zoneText;
        binder.m_BackGroundEffect = rythm;
        binder.m_WeaponStats = weaponStats;
        binder.m_BackGroundEffectFollow = bgFollow;
        binder.m_WarpGroundMaskTransf = warpMask.transform;
        binder.m_MainStarEffect = mainStars;
        binder.m_StageMinMaxTransf = minMax;
        binder.m_StageScoreObj = scoreObj;
        binder.m_TimeBarObj = timeBar;
        binder.m_MainUiFade = hudFade;

        // ---- MainManager
        Set(main, "m_BulletDataArray", bulletData);
        Set(main, "m_BulletParent", bullets);
        // MainManager gets the player bomb's root transform; the stage bomb goes to StageMgr
        // further down.
        Set(main, "m_BombTransf", playerBomb.transform);
        Set(main, "m_WeaponParent", weaponParent);
        Set(main, "m_WeaponSetterPrefab", setter);
        Set(main, "m_WeaponSetterParent", setterParent);
        Set(main, "m_SieldTranf", shield.transform);
        Set(main, "m_StageTimerText", stageTimerText);
        Set(main, "m_MoneyPrefab", money);
        Set(main, "m_MoneyParent", moneys);
        Set(main, "m_ScoreText", scoreText);
        Set(main, "m_DirectScoreText", directScoreText);
        Set(main, "m_DirectScoreTransf", directScore.transform);
        Set(main, "m_DirectScoreRainbow", rainbow);
        Set(main, "m_DirectScoreCanvasG", directScoreCanvas);
        Set(main, "m_StageScoreText", stageScoreText);
        Set(main, "m_StageRateText", stageRateText);
        Set(main, "m_CashText", cashText);
        Set(main, "m_BombNumText", bombText);
        Set(main, "m_TimerBarImage", timerBar);
        Set(main, "m_SupportText", supportText);
        Set(main, "m_DroneButtonPrefab", droneButton);
        Set(main, "m_DroneButtonParent", droneButtons);

        // ---- StageMgr
        Set(stage, "m_StageObjArray", new GameObject[] { stageObj });
        // Index 0 of the stage array is handed over too, so planet n is entry n.
        Set(stage, "m_StageDataArray", StageDataArray());
        // m_EndlessEnemyGroupArray is a public field, assigned directly.
        stage.m_EndlessEnemyGroupArray = EndlessGroups();
        Set(stage, "m_MinPos", minPos);
        Set(stage, "m_MaxPos", maxPos);
        // StageMgr gets weaponPrefabs indexed by WEAPON_TYPE, including the null entry for None.
        Set(stage, "m_WeaponPrefab", weaponPrefabs);
        stage.m_WeaponParent = stageWeapons;
        Set(stage, "m_StageObjParent", stageObjParent);
        Set(stage, "m_StageBomb", stageBomb);
        Set(stage, "m_StageItemPrefab", stageItem);
        // Each name maps to a Resources path by dropping its first two characters:
        // "m_WeaponMaterial" loads "Material/WeaponMaterial". The same string is used as the field
        // name, so it must match both the asset and the StageMgr field.
        foreach (string m in new string[] { "m_WeaponMaterial", "m_CashMaterial", "m_BulletMaterial", "m_EnemyMaterialMain",
            "m_EnemyMaterialSub", "m_WarmBodyMaterial", "m_WarmCollMaterial" })
        {
            Set(stage, m, Resources.Load<Material>("Material/" + m.Substring(2)));
        }
        Set(stage, "m_GoundSprite", ground);
        // Only the ship sprite, the score and cash texts, and the warp particles are listed for
        // recolouring. The image list is empty and not null.
        Set(stage, "m_ChangeColorSpriteArray", new SpriteRenderer[] { shipSprite.GetComponent<SpriteRenderer>() });
        Set(stage, "m_ChangeColorTextArray", new Text[] { scoreText, cashText });
        Set(stage, "m_ChangeColorImageArray", new Image[0]);
        Set(stage, "m_ChangeColorParticleArray", new ParticleSystem[] { warp });
        Set(stage, "m_TimeBarImage", timerBar);

        // ---- EnemyMgr, EffectMgr
        Set(enemyMgr, "m_EnemyData", enemyData);
        Set(enemyMgr, "m_EnemyParent", enemies);
        // m_RandomEnemyArray and m_VoyageEnemyArray only name kinds that Enemy builds a prefab
        // for.
        Set(enemyMgr, "m_RandomEnemyArray", new EnemyNo[] { EnemyNo.Zako, EnemyNo.ZakoMove, EnemyNo.ZakoFreeMove, EnemyNo.LineMove, EnemyNo.ComeEscape });
        Set(enemyMgr, "m_VoyageEnemyArray", new EnemyNo[] { EnemyNo.ZakoMove, EnemyNo.ZakoMoveFast, EnemyNo.ZakoFreeMove, EnemyNo.Rocket, EnemyNo.CoverKiller });
        Set(effectMgr, "m_EffectDataArray", effects);
        // EffectMgr's two parents are the free-standing Effects object and the ship's turning
        // Body.
        Set(effectMgr, "m_EffectParents", new Transform[] { effectsFree, body });
        // Both death-colour arrays are handed over empty and not null.
        Set(effectMgr, "m_EnemyDeathColorArray", new EnemyEffectColor[0]);
        Set(effectMgr, "m_EnemyDeathColor2Array", new EnemyEffectColor[0]);
        // DeathCircle, a prefab with only a SpriteRenderer, is EffectMgr's m_Prefab.
        Set(effectMgr, "m_Prefab", deathCircle);

        // Runs last because it needs binder, stage, cameraAct, the rig, the player root and the
        // tutorial, and it adds more Set calls to StageMgr.
        BuildVoyageTerra(binder, stage, cameraAct, rig.transform, player.transform, tutorial);
    }

    //---------------------------------------------------------------- data

    /// <summary>Planets 1-3 (3 is a boss stage); from 4 on StageMgr generates endless stages. Index 0 is unused.</summary>
    static StageData[] StageDataArray()
    {
        // Planets 1 and 2 each stagger three groups at start times 2, 8 and 14, all inside their
        // 20 of Timer. The boss planet has a Timer of 10 and one BossCircle at time 0.
        return new StageData[]
        {
            Stage(20f, false),
            Stage(20f, false,
                Group(EnemyNo.Zako, 6, 1f, ENEMY_SPAWN_AREA.Free, 2f),
                Group(EnemyNo.ZakoMove, 4, 0.5f, ENEMY_SPAWN_AREA.RandomCorner, 8f),
                Group(EnemyNo.ZakoFreeMove, 4, 0.5f, ENEMY_SPAWN_AREA.RandomLine, 14f)),
            Stage(20f, false,
                Group(EnemyNo.LineMove, 6, 0.3f, ENEMY_SPAWN_AREA.LoopLine, 2f),
                Group(EnemyNo.Rocket, 4, 0.5f, ENEMY_SPAWN_AREA.RandomCorner, 8f),
                Group(EnemyNo.ComeEscape, 4, 0.5f, ENEMY_SPAWN_AREA.PlayerAround, 14f)),
            Stage(10f, true,
                Group(EnemyNo.BossCircle, 1, 0f, ENEMY_SPAWN_AREA.RandomCorner, 0f)),
        };
    }

    /// <summary>
    /// All 17 endless groups start at 0. RandomEnemy is listed here although Enemy builds no prefab
    /// for it and its pool is 0.
    /// </summary>
    static EnemyGroupData[] EndlessGroups()
    {
        return new EnemyGroupData[]
        {
            Group(EnemyNo.Zako, 8, 0.5f, ENEMY_SPAWN_AREA.Free, 0f),
            Group(EnemyNo.ZakoMove, 6, 0.5f, ENEMY_SPAWN_AREA.RandomCorner, 0f),
            Group(EnemyNo.ZakoMoveFast, 6, 0.5f, ENEMY_SPAWN_AREA.RandomLine, 0f),
            Group(EnemyNo.ZakoMoveHard, 4, 0.5f, ENEMY_SPAWN_AREA.RandomCorner, 0f),
            Group(EnemyNo.ZakoMoveAndStop, 6, 0.5f, ENEMY_SPAWN_AREA.LoopBox4, 0f),
            Group(EnemyNo.ZakoFreeMove, 5, 0.3f, ENEMY_SPAWN_AREA.Center, 0f),
            Group(EnemyNo.BounceSpeeder, 4, 0.5f, ENEMY_SPAWN_AREA.RandomCorner, 0f),
            Group(EnemyNo.ZakoAround, 4, 0.5f, ENEMY_SPAWN_AREA.LoopBox4, 0f),
            Group(EnemyNo.LineMove, 8, 0.3f, ENEMY_SPAWN_AREA.LoopLine, 0f),
            Group(EnemyNo.Rocket, 4, 0.5f, ENEMY_SPAWN_AREA.RandomLine, 0f),
            Group(EnemyNo.RocketTargetCenter, 4, 0.5f, ENEMY_SPAWN_AREA.RandomCorner, 0f),
            Group(EnemyNo.Warm, 2, 1f, ENEMY_SPAWN_AREA.RandomCorner, 0f),
            Group(EnemyNo.ComeEscape, 4, 0.5f, ENEMY_SPAWN_AREA.PlayerAround, 0f),
            Group(EnemyNo.CoverKiller, 3, 1f, ENEMY_SPAWN_AREA.RandomCorner, 0f),
            Group(EnemyNo.MiniRotater, 2, 1f, ENEMY_SPAWN_AREA.Free, 0f),
            Group(EnemyNo.Rotater, 1, 0f, ENEMY_SPAWN_AREA.Center, 0f),
            Group(EnemyNo.RandomEnemy, 6, 0.5f, ENEMY_SPAWN_AREA.PlayerAround, 0f),
        };
    }

    /// <summary>
    /// Every main stage gets the same palette 0, HP rate 1 and colours (cyan player, dark blue
    /// ground, red enemies). Only the timer, the boss flag and the groups differ.
    /// </summary>
    static StageData Stage(float timer, bool boss, params EnemyGroupData[] groups)
    {
        return new StageData
        {
            Timer = timer, IsBossStage = boss, m_EnemyGroups = groups, m_EnemyHpRate = 1f, m_PaletteNo = 0,
            m_PlayerColor = Color.cyan, m_GroundColor = new Color(0.1f, 0.1f, 0.3f), m_EnemyColor = Color.red,
        };
    }

    /// <summary>
    /// A plain bundle of the five group values; each caller decides count, spacing, area and start
    /// time.
    /// </summary>
    static EnemyGroupData Group(EnemyNo no, int num, float interval, ENEMY_SPAWN_AREA area, float startTime)
    {
        return new EnemyGroupData { m_EnemyNo = no, m_EnemyNum = num, m_Interval = interval, m_SpawnArea = area, m_StartTime = startTime };
    }

    /// <summary>
    /// Writes through the array index, so the change lands in the array whether BulletData is a
    /// class or a struct.
    /// </summary>
    static void SetBullet(BulletData[] data, WEAPON_TYPE t, GameObject prefab, int pool)
    {
        data[(int)t].m_Prefab = prefab;
        data[(int)t].m_PoolNum = pool;
    }

    //---------------------------------------------------------------- UI

    static UiResult BuildResult(FollowPos cameraFollow)
    {
        // Builds the result screen under one root. The root's Image is the filter, and the panel
        // holds title, score, cash, buttons, ad bonus, exp bar and the unlock panel.
        GameObject root = Obj("UiResult");
        UiResult result = root.AddComponent<UiResult>();
        GameObject panel = Obj("ResultPanel", root.transform);
        Transform title = Obj("Title", panel.transform).transform;
        Transform score = Obj("Score", panel.transform).transform;
        Transform cash = Obj("Cash", panel.transform).transform;
        GameObject buttons = Obj("Buttons", panel.transform);
        Txt("Retry", buttons.transform, "RETRY");
        Txt("Quit", buttons.transform, "DOCK");
        Txt("Ranking", buttons.transform, "RANKING");
        GameObject adBonus = Obj("AdBonusButton", panel.transform);
        GameObject expBar = Obj("ExpBar", panel.transform);
        Transform unlock = Obj("UnlockNewShipPanel", panel.transform).transform;
        Txt("UnlockTitle", unlock, "NEW SHIP UNLOCKED!");
        // The unlock panel starts inactive; its 3 × 3 ship images and name text are children of
        // it.
        unlock.gameObject.SetActive(false);
        Set(result, "m_MainPanel", panel);
        Set(result, "m_Filter", root.AddComponent<Image>());
        Set(result, "m_TitleTranf", title);
        Set(result, "m_ScoreTranf", score);
        Set(result, "m_CashTranf", cash);
        Set(result, "m_TitleText", Txt("TitleText", title, ""));
        Set(result, "m_ScoreResultText", Txt("ScoreResultText", score, ""));
        Set(result, "m_MoneyResultText", Txt("MoneyResultText", cash, ""));
        Set(result, "m_ButtonCanvasGroup", buttons.AddComponent<CanvasGroup>());
        // The HIGH SCORE! text's transform, not the Text, is what UiResult receives.
        Set(result, "m_HighScoreTextTransf", Txt("HighScore", panel.transform, "HIGH SCORE!").transform);
        Set(result, "m_AdBonusButtonObj", adBonus);
        Set(result, "m_AdBonusText", Txt("AdBonusText", adBonus.transform, ""));
        Set(result, "m_LetsUpgradeImageObj", Page("LetsUpgrade", panel.transform, "LET'S UPGRADE YOUR SHIP AT THE DOCK!"));
        Set(result, "m_CameraFollow", cameraFollow);
        Set(result, "m_UnlockNewShipPanel", unlock);
        Set(result, "m_ExpBarImage", expBar.AddComponent<Image>());
        Set(result, "m_ExpBarCanvasG", expBar.AddComponent<CanvasGroup>());
        Set(result, "m_ShipsBody", Sprite("Texture/Ship/Body"));
        // Builds three rows of three Images named Ship00 to Ship22. Row r goes to the field
        // "m_NewShipImageArray0" + r: row 0 fills m_NewShipImageArray00 and row 2 fills
        // m_NewShipImageArray02.
        for (int row = 0; row < 3; row++)
        {
            Image[] images = new Image[3];
            for (int col = 0; col < 3; col++) images[col] = Obj("Ship" + row + col, unlock).AddComponent<Image>();
            Set(result, "m_NewShipImageArray0" + row, images);
        }
        Set(result, "m_NewShipsNameText", Txt("NewShipName", unlock, ""));
        return result;
    }

    //---------------------------------------------------------------- prefabs

    /// <summary>A weapon lying on the stage: WeaponData, a trigger, a money sensor (on when fitted) and its kind's behaviour.</summary>
    static GameObject Weapon(WEAPON_TYPE t)
    {
        GameObject go = Prefab("Weapon" + t);
        // On the player layer, so the player's own attacks pass through lying and fitted weapons
        // alike.
        go.layer = LayerPlayer;
        go.AddComponent<SpriteRenderer>();
        Circle(go, 0.45f);
        WeaponData data = go.AddComponent<WeaponData>();
        data.m_WeaponType = t;
        // The weapon's money sensor has radius 0.5, half the ship's. Only its collider is disabled
        // here; the MoneySensor component itself stays enabled.
        data.m_MoneySensor = MoneySensor(go.transform, 0.5f);
        data.m_MoneySensor.enabled = false;
        // Kinds not listed, None among them, get no firing behaviour, only the WeaponData, trigger
        // and sensor.
        switch (t)
        {
            case WEAPON_TYPE.SingleShot:
            case WEAPON_TYPE.DubbleShot:
            case WEAPON_TYPE.Penetrate:
            case WEAPON_TYPE.BouncyShot:
                // Four kinds fire every 0.3, Mine every 2 and Missile every 1.5, each as its own
                // bullet type.
                Shot(go, t, 0.3f);
                break;
            case WEAPON_TYPE.Mine:
                Shot(go, t, 2f);
                break;
            case WEAPON_TYPE.Missile:
                Shot(go, t, 1.5f);
                break;
            case WEAPON_TYPE.Way3:
                WeaponWay3 way3 = go.AddComponent<WeaponWay3>();
                // Three muzzles at (-0.3, 0.3), (0.3, 0.3) and (0, -0.3): two forward and one
                // behind.
                Set(way3, "m_BulletSpawnPoint", new Transform[] {
                    Obj("Muzzle0", go.transform, -0.3f, 0.3f).transform,
                    Obj("Muzzle1", go.transform, 0.3f, 0.3f).transform,
                    Obj("Muzzle2", go.transform, 0f, -0.3f).transform });
                Set(way3, "m_BulletType", (PLAYER_BULLET)WEAPON_TYPE.Way3);
                break;
            case WEAPON_TYPE.Laser:
                // The laser starts with y scale 0, so its 0.5 × 1 trigger box covers no area until
                // WeaponLaser stretches m_LaserTransf.
                GameObject laser = Attack(go.transform, "Laser", t);
                BoxCollider2D laserColl = laser.AddComponent<BoxCollider2D>();
                laserColl.isTrigger = true;
                laserColl.size = new Vector2(0.5f, 1f);
                laser.transform.localScale = new Vector3(1f, 0f, 1f);
                Set(go.AddComponent<WeaponLaser>(), "m_LaserTransf", laser.transform);
                break;
            case WEAPON_TYPE.ShotGun:
                WeaponShotGun gun = go.AddComponent<WeaponShotGun>();
                // The blast sits 2 units ahead on local y with radius 2. Its collider starts
                // disabled, so it hurts nothing until WeaponShotGun turns it on.
                GameObject blast = Attack(go.transform, "Blast", t);
                blast.transform.localPosition = new Vector3(0f, 2f, 0f);
                Collider2D blastColl = Circle(blast, 2f);
                blastColl.enabled = false;
                Set(gun, "m_Effect", blast.AddComponent<ParticleSystem>());
                Set(gun, "m_Coll", blastColl);
                break;
            case WEAPON_TYPE.Spike:
                WeaponSpike spike = go.AddComponent<WeaponSpike>();
                // The spike ball has its own Rigidbody2D, and SpikeBaseRigid is given the weapon's
                // transform to follow. The ball is a child of the weapon, yet it is moved by
                // physics.
                GameObject ball = Attack(go.transform, "SpikeBall", t);
                ball.AddComponent<SpriteRenderer>();
                Circle(ball, 0.6f);
                Rigidbody2D ballRigid = ball.AddComponent<Rigidbody2D>();
                SpikeBaseRigid follow = ball.AddComponent<SpikeBaseRigid>();
                Set(follow, "m_Rigid", ballRigid);
                Set(follow, "m_FollowTrans", go.transform);
                Set(spike, "m_SpikeChild", ball);
                Set(spike, "m_SpikeRigid", ballRigid);
                break;
            case WEAPON_TYPE.Armor:
                // The armour's attack circle of 0.55 is slightly larger than the weapon's own 0.45
                // trigger.
                Circle(Attack(go.transform, "ArmorAttack", t), 0.55f);
                break;
        }
        return go;
    }

    /// <summary>
    /// The bullet type is the weapon number cast, so ShotBullet's weapon and bullet always share a
    /// number.
    /// </summary>
    static void Shot(GameObject go, WEAPON_TYPE t, float interval)
    {
        ShotBullet shot = go.AddComponent<ShotBullet>();
        Set(shot, "m_WeaponType", t);
        Set(shot, "m_Interval", interval);
        Set(shot, "m_BulletType", (PLAYER_BULLET)t);
    }

    /// <summary>A child that damages what it touches (PlayerAttackColl), on the player's attack layer.</summary>
    static GameObject Attack(Transform parent, string name, WEAPON_TYPE t)
    {
        // On layer 11, so by SetCollisionMatrix it meets neither the player layer nor other player
        // attacks, but it does meet enemies on other layers.
        GameObject go = Obj(name, parent);
        go.layer = LayerPlayerAttack;
        Set(go.AddComponent<PlayerAttackColl>(), "m_Type", t);
        return go;
    }

    static GameObject Bullet(WEAPON_TYPE t)
    {
        // Named "Bullet" plus the weapon name. Its 0.2 trigger and PlayerAttackColl are on layer
        // 11, like every player attack.
        GameObject go = Prefab("Bullet" + t);
        go.layer = LayerPlayerAttack;
        go.AddComponent<SpriteRenderer>();
        Circle(go, 0.2f);
        Bullet bullet = go.AddComponent<Bullet>();
        Set(bullet, "m_Type", t);
        Set(bullet, "m_Transf", go.transform);
        Set(go.AddComponent<PlayerAttackColl>(), "m_Type", t);
        return go;
    }

    static GameObject Mine()
    {
        // The mine root has no collider of its own. Only the Blast child has one, radius 3, and it
        // starts disabled until BulletMine uses m_AttackColl.
        GameObject go = Prefab("BulletMine");
        go.layer = LayerPlayerAttack;
        BulletMine mine = go.AddComponent<BulletMine>();
        GameObject sprite = Obj("Sprite", go.transform);
        sprite.AddComponent<SpriteRenderer>();
        GameObject blast = Attack(go.transform, "Blast", WEAPON_TYPE.Mine);
        Collider2D blastColl = Circle(blast, 3f);
        blastColl.enabled = false;
        Set(mine, "m_AttackColl", blastColl);
        // Prepare and the blast each carry a particle system, given to BulletMine as
        // m_PrepareEffect and m_BombEffect.
        Set(mine, "m_PrepareEffect", Obj("Prepare", go.transform).AddComponent<ParticleSystem>());
        Set(mine, "m_BombEffect", blast.AddComponent<ParticleSystem>());
        Set(mine, "m_SpriteObj", sprite);
        return go;
    }

    static GameObject Missile()
    {
        GameObject go = Prefab("BulletMissile");
        go.layer = LayerPlayerAttack;
        // The missile moves by its own Rigidbody2D. Its Sensor child (trigger radius 1) feeds
        // MissileSensor, which points back at the missile as its owner.
        go.AddComponent<Rigidbody2D>();
        BulletMissile missile = go.AddComponent<BulletMissile>();
        GameObject sensor = Obj("Sensor", go.transform);
        // The sensor is on the attack layer too, so it cannot meet the player or other bullets.
        sensor.layer = LayerPlayerAttack;
        Collider2D sensorColl = Circle(sensor, 1f);
        Set(sensor.AddComponent<MissileSensor>(), "m_Owner", missile);
        GameObject sprite = Obj("Sprite", go.transform);
        sprite.AddComponent<SpriteRenderer>();
        GameObject blast = Attack(go.transform, "Blast", WEAPON_TYPE.Missile);
        Collider2D blastColl = Circle(blast, 2f);
        blastColl.enabled = false;
        Set(missile, "m_TargetSensorColl", sensorColl);
        Set(missile, "m_TargetSensorTransf", sensor.transform);
        Set(missile, "m_SpriteObj", sprite);
        // The missile has three circles: the 0.3 trigger on its root, the radius 1 sensor and the
        // radius 2 blast, which starts disabled.
        Set(missile, "m_TriggerColl", Circle(go, 0.3f));
        Set(missile, "m_BombEffect", blast.AddComponent<ParticleSystem>());
        Set(missile, "m_AttackColl", blastColl);
        Set(missile, "m_Trail", go.AddComponent<TrailRenderer>());
        return go;
    }

    /// <summary>One enemy of each kind: EnemyCommonParam, its Ai class, a weak body (EnemyWeak) and a harmful core (EnemyWeapon).</summary>
    static GameObject Enemy(EnemyNo no)
    {
        // These three kinds get no prefab here. The Pirate is built separately by PiratePrefab.
        if (no == EnemyNo.None || no == EnemyNo.RandomEnemy || no == EnemyNo.Pirate) return null;
        bool boss = CommonDefine.IsBoss(no);
        // Bosses get radius 3, Rotater 2 and the rest 0.6. The core's harmful circle is 0.7 of
        // that: 0.42 for a small enemy and 2.1 for a boss.
        float radius = boss ? 3f : no == EnemyNo.Rotater ? 2f : 0.6f;
        GameObject go = Prefab("Enemy" + no);
        go.tag = "EnemyWeak";
        Collider2D weakColl = Circle(go, radius);
        GameObject sprite = Obj("Sprite", go.transform);
        sprite.AddComponent<SpriteRenderer>();
        GameObject core = Obj("Core", go.transform);
        core.tag = "EnemyWeapon";
        // colls starts with the body and core circles. The boss branches add their laser and wall
        // colliders before the list becomes m_Colls.
        List<Collider2D> colls = new List<Collider2D> { weakColl, Circle(core, radius * 0.7f) };

        EnemyCommonParam param = go.AddComponent<EnemyCommonParam>();
        // Checked in order: bosses 3000, Rotater 400, ZakoMoveHard and CoverKiller 60, everything
        // else 20. MiniRotater therefore gets 20.
        int hp = boss ? 3000 : no == EnemyNo.Rotater ? 400 : no == EnemyNo.ZakoMoveHard || no == EnemyNo.CoverKiller ? 60 : 20;
        param.MyEnmeyNo = no;
        param.m_Hp = hp;
        param.m_MaxHp = hp;
        param.m_Hankei = radius;
        param.m_ThisTransf = go.transform;
        // startAct only gets a listener for Warm, BossCircle and BossSquare. Every other kind is
        // handed an empty event.
        UnityEvent startAct = new UnityEvent();

        switch (no)
        {
            case EnemyNo.Zako:
                AiZako zako = go.AddComponent<AiZako>();
                Set(zako, "m_MyTransf", go.transform);
                Set(zako, "m_RythmTransf", sprite.transform);
                Set(zako, "m_MoveSpeed", 90f);
                break;
            case EnemyNo.ZakoMove:
            case EnemyNo.ZakoMoveFast:
            case EnemyNo.ZakoMoveHard:
                AiZakoMove move = go.AddComponent<AiZakoMove>();
                Set(move, "m_MyTransf", go.transform);
                // ZakoMoveFast moves at 8; ZakoMove and ZakoMoveHard share 5 and differ only in
                // HP.
                Set(move, "m_MoveSpeed", no == EnemyNo.ZakoMoveFast ? 8f : 5f);
                break;
            case EnemyNo.ZakoMoveAndStop:
                Set(go.AddComponent<AiZakoMoveAndStop>(), "m_MyTransf", go.transform);
                break;
            case EnemyNo.ZakoFreeMove:
            case EnemyNo.BounceSpeeder:
                AiZakoFreeMove free = go.AddComponent<AiZakoFreeMove>();
                Set(free, "m_MyTransf", go.transform);
                // ZakoFreeMove and BounceSpeeder share one AI class; only m_BounceSpeedUp, true
                // for BounceSpeeder, tells them apart.
                Set(free, "m_BounceSpeedUp", no == EnemyNo.BounceSpeeder);
                break;
            case EnemyNo.ZakoAround:
                AiZakoAround around = go.AddComponent<AiZakoAround>();
                Set(around, "m_MyTransf", go.transform);
                Set(around, "m_SpriteTransf", sprite.transform);
                Set(around, "m_MoveSpeed", 90f);
                break;
            case EnemyNo.LineMove:
                // LineMove gets its AI with no fields set here.
                go.AddComponent<AiLineMove>();
                break;
            case EnemyNo.Rotater:
            case EnemyNo.MiniRotater:
                Set(go.AddComponent<AiRotater>(), "m_RythmTransf", sprite.transform);
                break;
            case EnemyNo.Rocket:
            case EnemyNo.RocketTargetCenter:
                AiRocketMove rocket = go.AddComponent<AiRocketMove>();
                Set(rocket, "m_MyTransf", go.transform);
                // Rocket and RocketTargetCenter share one class; m_TargetCenter is true only for
                // the second.
                Set(rocket, "m_TargetCenter", no == EnemyNo.RocketTargetCenter);
                Set(rocket, "m_MoveSpeed", 10f);
                break;
            case EnemyNo.Warm:
                AiWarm warm = go.AddComponent<AiWarm>();
                GameObject warmBody = Obj("WarmBody", go.transform);
                warmBody.AddComponent<WarmBody>();
                Set(warm, "m_MyTransf", go.transform);
                Set(warm, "m_BodyTrans", warmBody.transform);
                Set(warm, "m_Effect", warmBody.AddComponent<ParticleSystem>());
                Set(warm, "m_MoveSpeed", 3f);
                // The worm's StartAct is registered on the shared start event and not called here.
                startAct.AddListener(warm.StartAct);
                break;
            case EnemyNo.ComeEscape:
                AiComeEscape come = go.AddComponent<AiComeEscape>();
                Set(come, "m_MyTransf", go.transform);
                Set(come, "m_SpriteTransf", sprite.transform);
                break;
            case EnemyNo.CoverKiller:
                AiCoverKiller cover = go.AddComponent<AiCoverKiller>();
                Set(cover, "m_MyTransf", go.transform);
                Set(cover, "m_RythmTransf", sprite.transform);
                Set(cover, "m_MoveSpeed", 3f);
                break;
            case EnemyNo.BossCircle:
                AiBossCircle circle = go.AddComponent<AiBossCircle>();
                Transform spawners = Obj("Spawners", go.transform).transform;
                // Four empty Spawner children under Spawners; AiBossCircle gets their parent as
                // m_SpawnerParent.
                for (int i = 0; i < 4; i++) Obj("Spawner" + i, spawners);
                Transform lasers = Obj("Lasers", go.transform).transform;
                // The laser parent starts at zero scale, so both beams have no extent until
                // something scales m_LaserParentTransf up.
                lasers.localScale = Vector3.zero;
                for (int i = 0; i < 2; i++)
                {
                    GameObject beam = Obj("Laser" + i, lasers);
                    beam.tag = "EnemyWeapon";
                    // Beam 0 at 0° and beam 1 at 90°, each a 1 × 40 trigger box, form a cross
                    // through the boss. At 40 long, each is as long as the stage is wide (-20 to
                    // 20).
                    beam.transform.localRotation = Quaternion.Euler(0f, 0f, 90f * i);
                    BoxCollider2D beamColl = beam.AddComponent<BoxCollider2D>();
                    beamColl.isTrigger = true;
                    beamColl.size = new Vector2(1f, 40f);
                    colls.Add(beamColl);
                }
                Set(circle, "m_Transf", go.transform);
                Set(circle, "m_SpawnerParent", spawners);
                Set(circle, "m_Radius", 5f);
                Set(circle, "m_MoveSpeed", 10f);
                Set(circle, "m_SpawnInterval", 5f);
                Set(circle, "m_BulletParticle", core.AddComponent<ParticleSystem>());
                Set(circle, "m_LaserParentTransf", lasers);
                Set(circle, "m_ChildEnemyArray", new EnemyNo[] { EnemyNo.Zako, EnemyNo.ZakoMove });
                Set(circle, "m_BulletEffect", sprite.AddComponent<ParticleSystem>());
                startAct.AddListener(circle.Init);
                break;
            case EnemyNo.BossSquare:
                AiBossSquare square = go.AddComponent<AiBossSquare>();
                Transform[] wallChild = new Transform[4], laserChild = new Transform[4];
                FollowPos[] wallFollow = new FollowPos[4], laserFollow = new FollowPos[4];
                Vector3[] wallPos = new Vector3[4], laserPos = new Vector3[4];
                for (int i = 0; i < 4; i++)
                {
                    // Rotates up by 90° per step. For i = 0 the wall is at (0, 4) and the laser at
                    // (0, 8); for i = 1, up turned 90° gives (-1, 0), so (-4, 0) and (-8, 0).
                    Vector3 dir = Quaternion.Euler(0f, 0f, 90f * i) * Vector3.up;
                    wallPos[i] = dir * 4f;
                    laserPos[i] = dir * 8f;
                    // Walls and lasers are created at the boss's origin. Their offsets are only
                    // handed over in m_WallPos and m_LazerPos, and each gets a FollowPos on the
                    // boss with rate 1.
                    GameObject wall = Obj("Wall" + i, go.transform);
                    // The walls are tagged EnemyWeak with a 1.5 circle and the lasers EnemyWeapon
                    // with a 1 circle; both go into colls.
                    wall.tag = "EnemyWeak";
                    colls.Add(Circle(wall, 1.5f));
                    wallChild[i] = wall.transform;
                    wallFollow[i] = Follow(wall, go.transform, 1f);
                    GameObject beam = Obj("Laser" + i, go.transform);
                    beam.tag = "EnemyWeapon";
                    colls.Add(Circle(beam, 1f));
                    laserChild[i] = beam.transform;
                    laserFollow[i] = Follow(beam, go.transform, 1f);
                }
                Set(square, "m_Transf", go.transform);
                Set(square, "m_MoveSpeed", 10f);
                Set(square, "m_SpawnInterval", 5f);
                Set(square, "m_BulletParticle", core.AddComponent<ParticleSystem>());
                Set(square, "m_WallChild", wallChild);
                Set(square, "m_WallChildFollow", wallFollow);
                Set(square, "m_LaserChild", laserChild);
                Set(square, "m_LaserChildFollow", laserFollow);
                Set(square, "m_WallPos", wallPos);
                Set(square, "m_LazerPos", laserPos);
                Set(square, "m_ChildEnemyArray", new EnemyNo[] { EnemyNo.Zako, EnemyNo.ZakoMoveAndStop });
                startAct.AddListener(square.Init);
                break;
        }
        // m_Colls is copied from the list here, after every branch has added its colliders.
        Set(param, "m_Colls", colls.ToArray());
        Set(param, "m_StartAct", startAct);
        return go;
    }

    /// <summary>A bomb: the moving root (m_Transf), its switch, its blast and its size sprite.</summary>
    static StageBomb Bomb(string name, bool isPlayer)
    {
        GameObject go = Obj(name);
        StageBomb bomb = go.AddComponent<StageBomb>();
        // Children are created in the order Switch, Blast, SizeSprite. BuildBombsDronesItems reads
        // them by index 0 and 1, so another child added before these would shift those indices.
        GameObject sw = Obj("Switch", go.transform);
        sw.AddComponent<SpriteRenderer>();
        GameObject blast = Obj("Blast", go.transform);
        blast.AddComponent<SpriteRenderer>();
        GameObject size = Obj("SizeSprite", go.transform);
        size.AddComponent<SpriteRenderer>();
        // The switch's 0.5 circle is a trigger, as every Circle is unless told otherwise.
        Set(bomb, "m_SwitchColl", Circle(sw, 0.5f));
        Set(bomb, "m_SwitchTransf", sw.transform);
        Set(bomb, "m_BombTransf", blast.transform);
        Set(bomb, "m_BombSizeSpriteTransf", size.transform);
        Set(bomb, "m_Transf", go.transform);
        Set(bomb, "m_IsPlayerBomb", isPlayer);
        return bomb;
    }

    //---------------------------------------------------------------- bombs, drones, stage items

    // The stage bomb's roaming switch meets only the ship's layer; the stage item only the player's attacks.
    const int LayerBombSwitch = 13, LayerStageItem = 14;

    /// <summary>The bombs' blasts and the stage bomb's switch, the drone button and one drone per kind, the stage item and its hit counter.</summary>
    static void BuildBombsDronesItems(MainManager main, MainBinder binder, Transform hud, Camera camera,
        StageBomb playerBomb, StageBomb stageBomb, GameObject droneButton, GameObject stageItem)
    {
        // Across all 32 layers the bomb switch (13) collides only with the player layer, and the
        // stage item (14) only with the player's attacks. The pair 13/14 is ignored by both loops.
        for (int layer = 0; layer < 32; layer++)
        {
            Physics2D.IgnoreLayerCollision(LayerBombSwitch, layer, layer != LayerPlayer);
            Physics2D.IgnoreLayerCollision(LayerStageItem, layer, layer != LayerPlayerAttack);
        }

        // bombs (children as Bomb made them: 0 Switch, 1 Blast, 2 SizeSprite); both wait switched off until used or placed
        foreach (StageBomb bomb in new StageBomb[] { playerBomb, stageBomb })
        {
            // GetChild(1) is the Blast. It gets a 0.5 trigger on the attack layer and
            // PlayerAttackCollBomb, and starts inactive.
            GameObject blast = bomb.transform.GetChild(1).gameObject;
            blast.layer = LayerPlayerAttack;
            Circle(blast, 0.5f);
            blast.AddComponent<PlayerAttackCollBomb>();
            blast.SetActive(false);
            // Both bomb roots start inactive, so neither shows until something activates it.
            bomb.gameObject.SetActive(false);
        }
        // Only the player's bomb has its switch turned off for good here. The stage bomb's switch
        // instead moves to layer 13 and gets BombSwitch, which points back at the stage bomb.
        playerBomb.transform.GetChild(0).gameObject.SetActive(false);
        GameObject bombSwitch = stageBomb.transform.GetChild(0).gameObject;
        bombSwitch.layer = LayerBombSwitch;
        Set(bombSwitch.AddComponent<BombSwitch>(), "m_StageBomb", stageBomb);

        // drone button: its image (coloured by the stage), its kind's icon, its canvas group
        droneButton.AddComponent<Image>();
        DroneButton button = droneButton.AddComponent<DroneButton>();
        Set(button, "m_DroneIconImage", Obj("Icon", droneButton.transform).AddComponent<Image>());
        Set(button, "m_ButtonCanvas", droneButton.AddComponent<CanvasGroup>());
        Txt("DroneButtonText", droneButton.transform, "DRONE");

        Array droneTypes = Enum.GetValues(typeof(DRONE_TYPE));
        DronePrefabData[] drones = new DronePrefabData[droneTypes.Length];
        // One prefab per DRONE_TYPE value, indexed by the enum number, so the order follows the
        // enum.
        foreach (DRONE_TYPE t in droneTypes) drones[(int)t] = new DronePrefabData { Type = t, Prefab = Drone(t) };
        Set(main, "m_DroneDataArray", drones);

        // stage item: a roaming target that counts the player's hits
        stageItem.layer = LayerStageItem;
        GameObject itemSprite = Obj("Sprite", stageItem.transform);
        StageItem item = stageItem.AddComponent<StageItem>();
        Set(item, "m_Transf", stageItem.transform);
        Set(item, "m_SpriteTransf", itemSprite.transform);
        Set(item, "m_SpriteR", itemSprite.AddComponent<SpriteRenderer>());
        Set(item, "m_Coll", Circle(stageItem, 1f));

        // the hits left, shown over the item
        GameObject itemCanvas = Obj("StageItemCanvas", hud);
        // The counter's canvas hangs under the HUD. RectFollowTransform gets the text's rect, the
        // camera and this canvas rect, and m_Follow is set to true directly.
        RectTransform itemCanvasRect = itemCanvas.AddComponent<RectTransform>();
        Text itemText = Txt("StageItemText", itemCanvas.transform, "");
        RectFollowTransform itemFollow = itemText.gameObject.AddComponent<RectFollowTransform>();
        Set(itemFollow, "m_MyRect", itemText.rectTransform);
        Set(itemFollow, "m_worldCamera", camera);
        Set(itemFollow, "m_Canves", itemCanvasRect);
        itemFollow.m_Follow = true;
        binder.m_StageItemText = itemText;
        binder.m_StageItemFollowText = itemFollow;
    }

    /// <summary>
    /// A drone: DroneData (its effect, 10 s), and how it moves: Decoy, Gravitation and Shield circle the point where they were
    /// launched (DroneDecoy), the others follow the ship (FollowPos + DroneFollow). A Magnet drone picks up cash, an
    /// Electric one hurts what it touches; MainManager.FuncDrone gives Decoy, Cash and Repair their effect, which the
    /// button kinds named for them carry: Dodge a decoy, Steal a cash rush, Supply a repair.
    /// </summary>
    static GameObject Drone(DRONE_TYPE kind)
    {
        GameObject go = Prefab("Drone" + kind);
        Obj("Sprite", go.transform).AddComponent<SpriteRenderer>();
        DroneData data = go.AddComponent<DroneData>();
        // The three button kinds become their effect kind: a Dodge prefab carries
        // DRONE_TYPE.Decoy, Steal carries Cash and Supply carries Repair. The prefab name still
        // uses the button kind, for example DroneDodge.
        DRONE_TYPE t = kind == DRONE_TYPE.Dodge ? DRONE_TYPE.Decoy : kind == DRONE_TYPE.Steal ? DRONE_TYPE.Cash : kind == DRONE_TYPE.Supply ? DRONE_TYPE.Repair : kind;
        data.m_DroneType = t;
        Set(data, "m_Transf", go.transform);
        // Every drone gets a timer of 10.
        Set(data, "m_DroneTimer", 10f);
        switch (t)
        {
            case DRONE_TYPE.Decoy:
            case DRONE_TYPE.Gravitation:
            case DRONE_TYPE.Shield:
                DroneDecoy decoy = go.AddComponent<DroneDecoy>();
                Set(decoy, "m_MyTransf", go.transform);
                Set(decoy, "m_MoveSpeed", 90f);
                break;
            default:
                // No target is given here, only the 0.05 delay rate, plus DroneFollow on the same
                // object.
                Follow(go, null, 0.05f);
                go.AddComponent<DroneFollow>();
                break;
        }
        // A Magnet drone's money sensor has radius 3, three times the ship's radius of 1.
        if (t == DRONE_TYPE.Magnet) MoneySensor(go.transform, 3f);
        // The Electric drone's spark is an attack child typed as WEAPON_TYPE.Laser with a 1.5
        // trigger.
        if (t == DRONE_TYPE.Electric) Circle(Attack(go.transform, "Spark", WEAPON_TYPE.Laser), 1.5f);
        return go;
    }

    //---------------------------------------------------------------- Voyage and Towards Terra

    // Rescue pods, their humans and the treasure meet only the ship's layer (the ship, its weak point, weapons, slots).
    const int LayerVoyageEvent = 15;

    /// <summary>What the Voyage and Towards Terra modes add: stage data, special enemy groups, event prefabs,
    /// asteroids, the weapon sensors and their parent, the star effect, Terra and its way line, the two tutorial pages.</summary>
    static void BuildVoyageTerra(MainBinder binder, StageMgr stage, MainCameraAct cameraAct, Transform rig,
        Transform player, UiMainTutorial tutorial)
    {
        // Layer 15 collides only with the player layer. The ship's root, weak point, fitted
        // weapons and slots can touch pods, humans and treasure; player attacks and cash cannot.
        for (int layer = 0; layer < 32; layer++)
        {
            Physics2D.IgnoreLayerCollision(LayerVoyageEvent, layer, layer != LayerPlayer);
        }

        // the camera leans after the lagging rig in the free modes
        Set(cameraAct, "m_TargetVoyageTransf", rig);

        // sensors pointing at weapons, pods, treasure, pirates and bosses hang under the ship (Voyage only)
        GameObject sensors = Obj("VoyageSensor", player);
        // The sensor hangs under the player root and not Body, so it moves with the ship but does
        // not turn with it. It starts inactive.
        sensors.AddComponent<ParticleSystem>();
        VoyageSensor voyageSensor = sensors.AddComponent<VoyageSensor>();
        Set(voyageSensor, "m_CircleSpriteR", Obj("SensorCircle", sensors.transform).AddComponent<SpriteRenderer>());
        sensors.SetActive(false);
        // WeaponSensor is a prefab, kept by MainBinder as m_WeaponSensorPrefab; its Effect child's
        // particle system is handed to WeaponSensorEffect.
        GameObject sensorPrefab = Prefab("WeaponSensor");
        Set(sensorPrefab.AddComponent<WeaponSensorEffect>(), "m_Effect", Obj("Effect", sensorPrefab.transform).AddComponent<ParticleSystem>());

        // These stars hang under the lagging camera rig, unlike MainStarEffect, which has no
        // parent.
        GameObject stars = Obj("VoyageStarEffect", rig);
        stars.AddComponent<ParticleSystem>();
        stars.SetActive(false);

        // Terra, far away (StageMgr places it), its surface shaking, and the way line with its glow
        GameObject terra = Obj("Terra");
        // Terra is scaled 80 times and starts inactive with its shaking surface child. StageMgr
        // gets it as m_TerraObj.
        terra.transform.localScale = Vector3.one * 80f;
        terra.AddComponent<SpriteRenderer>();
        GameObject surface = Obj("TerraSurface", terra.transform);
        surface.AddComponent<SpriteRenderer>();
        surface.AddComponent<TerraShake>();
        terra.SetActive(false);
        // The way line and its glow child are separate LineRenderers, and only the outer one goes
        // to MainBinder. Both start inactive with their parent.
        LineRenderer way = Obj("TerraWay").AddComponent<LineRenderer>();
        Obj("TerraWayGlow", way.transform).AddComponent<LineRenderer>();
        way.gameObject.SetActive(false);

        binder.m_VoyageSensorTransf = sensors.transform;
        binder.m_WeaponSensorPrefab = sensorPrefab;
        binder.m_VoyageStarEffect = stars;
        binder.m_TerraWay = way;

        // These two pages are added under the tutorial's own object, like the three pages made in
        // Build.
        Set(tutorial, "m_TutoRescue", Page("TutoRescue", tutorial.transform, "TUTORIAL: A rescue pod! Stay by it until its crew comes out, then fly into each of them."));
        Set(tutorial, "m_TutoTreasure", Page("TutoTreasure", tutorial.transform, "TUTORIAL: Treasure! Follow the green sensor and fly into it. Enemies guard it."));

        // Three Voyage stages with palettes 0 to 2, each with its own player, ground and enemy
        // colours, a Timer of 0 and an empty, non-null group array.
        Set(stage, "m_VoyageStageData", new StageData[]
        {
            VoyageStage(0, new Color(0.4f, 1f, 0.8f), new Color(0.05f, 0.05f, 0.15f), new Color(1f, 0.3f, 0.3f)),
            VoyageStage(1, new Color(1f, 0.9f, 0.4f), new Color(0.15f, 0.05f, 0.1f), new Color(0.6f, 0.4f, 1f)),
            VoyageStage(2, new Color(0.7f, 0.8f, 1f), new Color(0.02f, 0.1f, 0.1f), new Color(1f, 0.6f, 0.1f)),
        });
        // The special Voyage groups all spawn around the player and start at 0.
        Set(stage, "m_VoyageSpGroupArray", new EnemyGroupData[]
        {
            Group(EnemyNo.ZakoMove, 10, 0.2f, ENEMY_SPAWN_AREA.PlayerAround, 0f),
            Group(EnemyNo.ZakoMoveFast, 8, 0.3f, ENEMY_SPAWN_AREA.PlayerAround, 0f),
            Group(EnemyNo.Rocket, 6, 0.5f, ENEMY_SPAWN_AREA.PlayerAround, 0f),
            Group(EnemyNo.ZakoAround, 6, 0.3f, ENEMY_SPAWN_AREA.PlayerAround, 0f),
            Group(EnemyNo.CoverKiller, 3, 1f, ENEMY_SPAWN_AREA.PlayerAround, 0f),
            Group(EnemyNo.Warm, 2, 1f, ENEMY_SPAWN_AREA.PlayerAround, 0f),
        });
        Set(stage, "m_RescuePosPrefab", RescuePodPrefab());
        Set(stage, "m_TreasurePrefab", TreasurePrefab());
        Set(stage, "m_PiratePrefab", PiratePrefab());
        Set(stage, "m_SupernovaPrefab", SupernovaPrefab());
        Set(stage, "m_TerraObj", terra);
        Set(stage, "m_AsteroidParent", Obj("Asteroids").transform);
        // Two asteroid prefabs: the Soft one, and "AsteroidHard" with WALL_DURABILITY.Middle.
        Set(stage, "m_AsteroidObjArray", new GameObject[] { Asteroid("AsteroidSoft", WALL_DURABILITY.Soft), Asteroid("AsteroidHard", WALL_DURABILITY.Middle) });
    }

    /// <summary>
    /// Same shape as Stage, but the palette and colours come from the caller and there are no enemy
    /// groups.
    /// </summary>
    static StageData VoyageStage(int palette, Color player, Color ground, Color enemy)
    {
        return new StageData
        {
            Timer = 0f, IsBossStage = false, m_EnemyGroups = new EnemyGroupData[0], m_EnemyHpRate = 1f, m_PaletteNo = palette,
            m_PlayerColor = player, m_GroundColor = ground, m_EnemyColor = enemy,
        };
    }

    /// <summary>The pod: its signal area (entering it starts the rescue), its bar, and four humans who come out in turn.</summary>
    static GameObject RescuePodPrefab()
    {
        // The pod's 6-unit trigger is its signal area, on layer 15 so only the ship's layer enters
        // it.
        GameObject go = Prefab("RescuePod");
        go.layer = LayerVoyageEvent;
        go.AddComponent<SpriteRenderer>();
        Circle(go, 6f);
        RescuePod pod = go.AddComponent<RescuePod>();
        // The bar sits 2 units above the pod's centre and goes to RescuePod as m_RescueBar.
        GameObject bar = Obj("RescueBar", go.transform, 0f, 2f);
        bar.AddComponent<SpriteRenderer>();
        Human[] humans = new Human[4];
        for (int i = 0; i < 4; i++)
        {
            // i % 2 picks x and i < 2 picks y, giving humans at (-0.5, -0.5), (0.5, -0.5), (-0.5,
            // 0.5) and (0.5, 0.5). Each has a 0.6 trigger on layer 15.
            GameObject human = Obj("Human" + i, go.transform, i % 2 == 0 ? -0.5f : 0.5f, i < 2 ? -0.5f : 0.5f);
            human.layer = LayerVoyageEvent;
            human.AddComponent<SpriteRenderer>();
            Circle(human, 0.6f);
            humans[i] = human.AddComponent<Human>();
        }
        Set(pod, "m_RescueBar", bar.transform);
        Set(pod, "m_Human", humans);
        return go;
    }

    static GameObject TreasurePrefab()
    {
        // The treasure is a 1.5 trigger on layer 15, so only the ship's layer picks it up.
        GameObject go = Prefab("Treasure");
        go.layer = LayerVoyageEvent;
        go.AddComponent<SpriteRenderer>();
        Circle(go, 1.5f);
        go.AddComponent<Treasure>();
        return go;
    }

    /// <summary>The bounty: an enemy that flees the ship, leaving a trail, and warps away after a while.</summary>
    static GameObject PiratePrefab()
    {
        GameObject go = Prefab("EnemyPirate");
        go.tag = "EnemyWeak";
        // Built like an Enemy prefab: an EnemyWeak body with radius 1 and an EnemyWeapon core of
        // 0.7. Its HP is 150, between Rotater's 400 and the 60 of the hardest small enemies.
        Collider2D weakColl = Circle(go, 1f);
        Obj("Sprite", go.transform).AddComponent<SpriteRenderer>();
        GameObject core = Obj("Core", go.transform);
        core.tag = "EnemyWeapon";
        EnemyCommonParam param = go.AddComponent<EnemyCommonParam>();
        param.MyEnmeyNo = EnemyNo.Pirate;
        param.m_Hp = 150;
        param.m_MaxHp = 150;
        param.m_Hankei = 1f;
        param.m_ThisTransf = go.transform;
        Set(param, "m_Colls", new Collider2D[] { weakColl, Circle(core, 0.7f) });
        // Gets an empty start event; nothing is registered on it.
        Set(param, "m_StartAct", new UnityEvent());
        AiPirate pirate = go.AddComponent<AiPirate>();
        Set(pirate, "m_MyTransf", go.transform);
        Set(pirate, "m_MoveSpeed", 4.5f);      // a little slower than the ship, so it can be hunted down
        // The trail renderer is added to the pirate's root and handed to AiPirate.
        Set(pirate, "m_Trail", go.AddComponent<TrailRenderer>());
        return go;
    }

    /// <summary>A star that swells to 250 times its size in 12 s; its blast (EnemyWeapon) flickers on and off each second.</summary>
    static GameObject SupernovaPrefab()
    {
        GameObject go = Prefab("Supernova");
        // The whole supernova is tagged EnemyWeapon, with a 0.24 trigger that Supernova itself
        // must grow.
        go.tag = "EnemyWeapon";
        go.AddComponent<SpriteRenderer>();
        Circle(go, 0.24f);
        go.AddComponent<Supernova>();
        return go;
    }

    static GameObject Asteroid(string name, WALL_DURABILITY durability)
    {
        GameObject go = Prefab(name);
        go.tag = "StageObj";
        // Asteroids share the StageObj tag and StageWall layer with the stage objects, so the same
        // project layer must exist.
        go.layer = LayerMask.NameToLayer("StageWall");
        go.AddComponent<SpriteRenderer>();
        // A solid 0.1 circle (trigger false) with its own Rigidbody2D, which AsteroidMove gets as
        // m_Rigid.
        Circle(go, 0.1f, false);
        AsteroidMove move = go.AddComponent<AsteroidMove>();
        Set(move, "m_Rigid", go.AddComponent<Rigidbody2D>());
        StageObj obj = go.AddComponent<StageObj>();
        // StageObj gets m_IsAsteroid and the durability passed in.
        obj.m_IsAsteroid = true;
        obj.m_Durability = durability;
        return go;
    }

    //---------------------------------------------------------------- helpers

    static void SetCollisionMatrix()
    {
        // Cash (9) and money sensors (10) each ignore every layer except the other, including
        // themselves, so cash never meets cash. For example, 9 against 10 gives ignore false and 9
        // against 12 gives true.
        for (int layer = 0; layer < 32; layer++)
        {
            Physics2D.IgnoreLayerCollision(LayerMoney, layer, layer != LayerMoneySensor);
            Physics2D.IgnoreLayerCollision(LayerMoneySensor, layer, layer != LayerMoney);
        }
        // The player's attacks skip the player layer and each other. A bullet never hits the ship,
        // its weapons or another bullet.
        Physics2D.IgnoreLayerCollision(LayerPlayerAttack, LayerPlayer, true);
        Physics2D.IgnoreLayerCollision(LayerPlayerAttack, LayerPlayerAttack, true);
    }

    /// <summary>
    /// Each prefab is an object under Host.Prefabs(), made with the same Obj call the scene objects
    /// use.
    /// </summary>
    static GameObject Prefab(string name)
    {
        return Host.Obj(name, Host.Prefabs());
    }

    /// <summary>
    /// The collider is a trigger unless told otherwise. It is returned as Collider2D so callers can
    /// store it or toggle enabled.
    /// </summary>
    static Collider2D Circle(GameObject go, float radius, bool trigger = true)
    {
        CircleCollider2D coll = go.AddComponent<CircleCollider2D>();
        coll.radius = radius;
        coll.isTrigger = trigger;
        return coll;
    }

    /// <summary>
    /// Returns the collider rather than the object, so the weapon can switch its sensor off and the
    /// player's stays on.
    /// </summary>
    static Collider2D MoneySensor(Transform parent, float radius)
    {
        GameObject go = Obj("MoneySensor", parent);
        go.layer = LayerMoneySensor;
        go.AddComponent<MoneySensor>();
        return Circle(go, radius);
    }

    /// <summary>
    /// The collider is a solid box, tagged Wall on the StageWall layer, for the player's solid
    /// circle to hit.
    /// </summary>
    static void Wall(Transform parent, float x, float y, float w, float h)
    {
        GameObject go = Obj("Wall", parent, x, y);
        go.tag = "Wall";
        go.layer = LayerMask.NameToLayer("StageWall");
        go.AddComponent<BoxCollider2D>().size = new Vector2(w, h);
    }

    /// <summary>
    /// The target and delay rate are public fields set directly; both axes are switched on through
    /// Set. A null target is passed through as it is.
    /// </summary>
    static FollowPos Follow(GameObject go, Transform target, float delayRate)
    {
        FollowPos follow = go.AddComponent<FollowPos>();
        follow.m_TargetTransf = target;
        follow.m_DelayFollowRate = delayRate;
        Set(follow, "m_FollowX", true);
        Set(follow, "m_FollowY", true);
        return follow;
    }

    /// <summary>
    /// Loads from a Resources folder path without an extension; Resources.Load returns null when
    /// nothing is there.
    /// </summary>
    static Sprite Sprite(string path)
    {
        return Resources.Load<Sprite>(path);
    }
}
