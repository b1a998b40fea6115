/// <summary>
/// シーン
/// </summary>
public enum SCENE
{
    /// <summary>
    /// NONE is 0, so an unassigned SCENE field reads as NONE.
    /// </summary>
    NONE,
    GameStart,
    Dock,
    Main,
}

/// <summary>
/// ゲームモード
/// </summary>
public enum MODE
{
    Main,
    Voyage,
    TowardsTerra,
}

/// <summary>
/// 難易度
/// </summary>
public enum DIFFICULTY
{
    SpaceTrucker,
    StarFighter,
    GaracticAce,
}

/// <summary>
/// テラまでの距離
/// </summary>
public enum TERRA_DISTANCE
{
    Short,
    Long,
}

/// <summary>
/// 言語の地域
/// </summary>
public enum REGION
{
    /// <summary>
    /// NONE is 0, so a REGION field that was never set reads as NONE rather than a language.
    /// </summary>
    NONE,
    JAPANESE,
    OTHER,
}

/// <summary>
/// フレームレート
/// </summary>
public enum FRAMERATE
{
    FPS_30,
    FPS_60,
}

/// <summary>
/// 画質
/// </summary>
public enum QUALITY
{
    High,
    Low,
}

/// <summary>
/// レビューパネルの状態
/// </summary>
public enum REVIEW_STATE
{
    First,
    Later,
}

/// <summary>
/// ローカルデータの種類(0..4はLoadAllで順に読み込む)
/// </summary>
public enum LOCAL_DATA
{
    /// <summary>
    /// Setting NONE to -1 keeps it outside the 0..4 range that LoadAll walks, which makes
    /// VERSION_NO 0 and TutorialData 4.
    /// </summary>
    NONE = -1,
    VERSION_NO,
    RankingData,
    GameData,
    UpgradeData,
    TutorialData,
}

/// <summary>
/// リーダーボード(RankingUtilityのID配列の順)
/// </summary>
public enum LEADERBOARD
{
    /// <summary>
    /// The values index RankingUtility's ID array. A new leaderboard belongs at the end, with its
    /// ID added at the same position; inserting one here would shift every later board onto another
    /// ID.
    /// </summary>
    SurviveScore,
    SurvivePlanet,
    VoyageScore,
    TowardsTerraTime,
    TowardsTerraFarTime,
}

/// <summary>
/// 実績(RankingUtilityのキー配列の順)
/// </summary>
public enum ACHIEVEMENT
{
    /// <summary>
    /// SurvivePlanet15 is 0 and ModifyWeapon100time is 10, so RankingUtility's key array is read at
    /// indexes 0 to 10 in exactly this order.
    /// </summary>
    SurvivePlanet15,
    SurvivePlanet20,
    SurvivePlanet25,
    SurviveScore500000,
    SurviveScore1000000,
    SurviveScore2000000,
    VoyageScore300000,
    VoyageScore500000,
    Rescue100Human,
    Hunt25BigWarship,
    ModifyWeapon100time,
}

/// <summary>
/// 武器の種類(None以外の12種は1..12)
/// </summary>
public enum WEAPON_TYPE
{
    /// <summary>
    /// None is 0, so a default WEAPON_TYPE is None; Armor ends the range at 12.
    /// </summary>
    None,
    SingleShot,
    DubbleShot,
    Laser,
    Engine,
    Penetrate,
    ShotGun,
    Way3,
    Spike,
    Mine,
    Missile,
    BouncyShot,
    Armor,
}

/// <summary>
/// プレイヤーの弾(0はプールしない)
/// </summary>
public enum PLAYER_BULLET
{
    None,
    SingleShot,
}

/// <summary>
/// 船の種類(None以外の26隻は1..26、解放Lvの順)
/// </summary>
public enum SHIP_TYPE
{
    /// <summary>
    /// None is 0 and the default; Single is 1 and BearClaw is 26.
    /// </summary>
    None,
    Single,
    SingleVirtical,
    SingleHorizon,
    Double,
    Bomber,
    Defender,
    God,
    Laser,
    Penetrate,
    PingPong,
    Rapid,
    Rocketer,
    ShotGuner,
    Spiker,
    Wider,
    HappyTrigger,
    Ace,
    Gatekeeper,
    Killer,
    Dice,
    Senpai,
    Hurricane,
    Phalanx,
    Bullet,
    BullHorn,
    BearClaw,
}

/// <summary>
/// ランダムサポート(None以外は1..10)
/// </summary>
public enum RANDOM_SUPPORT
{
    None,
    AddRateCash,
    AddWeaponPower,
    AddNumWeapon,
    AddNumBomb,
    AddShipRemain,
    LongShield,
    Penetrate,
    SameWeapon,
    OverDrive,
    SuperDrone,
}

/// <summary>
/// ドローンの種類(名前がアイコンのリソース名)
/// </summary>
public enum DRONE_TYPE
{
    /// <summary>
    /// Because each name is an icon resource name, renaming a member also requires renaming its
    /// icon.
    /// </summary>
    Dodge,
    Steal,
    Magnet,
    Mining,
    Gravitation,
    Shield,
    Cier,
    Assistance,
    Electric,
    Supply,
    Decoy,
    Cash,
    Repair,
}

/// <summary>
/// 強化の種類
/// </summary>
public enum UPGRADE
{
    Status,
    Ship,
    Weapon,
    Bomb,
    Drone,
}

/// <summary>
/// 船の強化項目
/// </summary>
public enum UPGRADE_SHIP
{
    None,
    Remain,
    WeaponScaner,
    Size,
}

/// <summary>
/// ボムの強化項目
/// </summary>
public enum UPGRADE_BOMB
{
    None,
    Num,
    Range,
    Time,
}

/// <summary>
/// 敵の番号(m_EnemyDataの添字、0は湧かない)
/// </summary>
public enum EnemyNo
{
    /// <summary>
    /// None is also the m_EnemyNo of a freshly made EnemyGroupData, so a group left unset spawns
    /// nothing. RandomEnemy, at 20, is the highest index read from m_EnemyData.
    /// </summary>
    None,
    Zako,
    ZakoMove,
    ZakoMoveHard,
    ZakoMoveFast,
    Warm,
    Rotater,
    Rocket,
    ZakoMoveAndStop,
    ZakoFreeMove,
    ComeEscape,
    LineMove,
    MiniRotater,
    BounceSpeeder,
    ZakoAround,
    RocketTargetCenter,
    BossCircle,
    BossSquare,
    CoverKiller,
    Pirate,
    RandomEnemy,
}

/// <summary>
/// 敵の湧き場所
/// </summary>
public enum ENEMY_SPAWN_AREA
{
    /// <summary>
    /// Free is 0, so it is the m_SpawnArea of an EnemyGroupData that does not set one.
    /// </summary>
    Free,
    UpLeft,
    UpRight,
    BottomLeft,
    BottomRight,
    UpLine,
    BottomLine,
    LeftLine,
    RightLine,
    Center,
    PlayerPos,
    LoopLine,
    LoopBox4,
    PlayerAround,
    CenterAroundWide,
    PlayerAroundModeVoyage,
    RandomCorner,
    RandomLine,
}

/// <summary>
/// エフェクトの種類(m_EffectDataArrayの添字)
/// </summary>
public enum MAIN_EFFECT
{
    /// <summary>
    /// EnemySpawn is index 0 and ResurrectComeBack is 10. Inserting a member shifts every later
    /// effect onto another array entry.
    /// </summary>
    EnemySpawn,
    EnemyDeathCommon,
    EnemyDeathBoss,
    HitSingleShot,
    HitDamageWeapon,
    BreakAsteroid,
    BreakStageEffect,
    BreakStageEffectBig,
    PlayerDeath,
    PlayerMiss,
    ResurrectComeBack,
}

/// <summary>
/// 壁の硬さ
/// </summary>
public enum WALL_DURABILITY
{
    Soft,
    Middle,
    VeryHard,
    MostHard,
}

/// <summary>
/// ステージアイテムの効果(0から連番)
/// </summary>
public enum ITEM_EFFECT
{
    /// <summary>
    /// The values run from AddBomb at 0 to AddDrone at 6.
    /// </summary>
    AddBomb,
    AddCash,
    AddScore,
    Repair,
    SpawnWeapon,
    WeaponSlot,
    AddDrone,
}

/// <summary>
/// ボイエージのイベント(0から連番)
/// </summary>
public enum VOYAGE_EVENT
{
    Rescue,
    HuntBoss,
    Bounty,
    TreasureHunt,
}

/// <summary>
/// タッチする側
/// </summary>
public enum SIDE
{
    LEFT,
    RIGHT,
}

/// <summary>
/// メインのデバッグ操作
/// </summary>
public enum MainDebug
{
    AddRemain,
    ManyWeapon,
    Score_x100,
    Money_x100,
}
