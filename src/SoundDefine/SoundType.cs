/// <summary>
/// BGMの種類(名前が"Sound/BGM/"のリソース名)
/// </summary>
public enum BgmType
{
    /// <summary>
    /// Stage_1_Normal is 0, so it is the value of any BgmType field left unset.
    /// </summary>
    Stage_1_Normal,
    Stage_15_Easy,
    Stage_15_Normal,
    Stage_15_Hard,
    Stage_25_Easy,
    Stage_25_Normal,
    Stage_25_Hard,
    Stage_Over_Easy,
    Stage_Over_Normal,
    Stage_Over_Hard,
    Voyage,
    Boss_1_Easy,
    Boss_1_Normal,
    Music09,
    InDock01,
    InDock02,
    InDock03,
    Result,
}

/// <summary>
/// 環境音の種類(名前が"Sound/ENV/"のリソース名)
/// </summary>
public enum EnvSoundType
{
    None,
}

/// <summary>
/// SEの種類(Noneは鳴らさない)
/// </summary>
public enum SeType
{
    /// <summary>
    /// None is 0 and the default value; PlaySe returns for it before loading any clip.
    /// </summary>
    None,
    /// <summary>
    /// PlaySe builds the clip path from the SE folder path plus the member name, so renaming a
    /// member changes which clip is loaded.
    /// </summary>
    ShotSingle,
    ShotDouble,
    ShotPenetrate,
    ShotLaser,
    ShotShotGun,
    ShotMissile,
    ShotBouncy,
    SetWeapon,
    SetWeaponPowerUp,
    SetWeaponMech,
    SetBomb,
    UseBomb,
    ActivateBomb,
    StageBomb,
    WeaponDamage,
    EnemyDeathCommon,
    EnemyDeathBoss,
    BossBullet,
    BossLaser,
    BossLaserPrepare,
    BossSpawnChild,
    PirateWarp,
    GetCash,
    Rescue,
    ComeBack,
    GetStageItem,
    HitStageItem,
    BreakStageItem,
    Alarm,
    AlarmDanger,
    AlarmSignal,
    Supernova,
    PrepareWarp,
    Warp,
    Warp2,
    Button_Act,
    Button_Cancel,
    Button_NoAct,
    OpenPanel,
    BuyUpgrade,
    Result01,
    Result02,
    Result03,
}
