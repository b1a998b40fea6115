using UnityEngine;
using System;
using DG.Tweening;
using UnityEngine.SceneManagement;

/////////////////////////////
//
//ゲーム全体のアーカイブクラス
//
/////////////////////////////
public class GameArchive : MonoBehaviour
{

    /// <summary>
    /// Set by the first instance's Awake; every other script reaches the archive through this
    /// reference.
    /// </summary>
    public static GameArchive I { get; private set; }

	/////  フィールド  /////
	[SerializeField]
	private MODE             m_CurrentMode;
	[SerializeField]
	private TERRA_DISTANCE   m_CurrentTerraDistance;
    [SerializeField]
    private int m_Width = 720;

    

    /// <summary>
    /// LoadPrefs replaces this starting value with the saved state, or with First when nothing has
    /// been saved yet.
    /// </summary>
    private REVIEW_STATE     m_ReviewPanelState = REVIEW_STATE.Later;

    /// <summary>
    /// PlayerPrefs key names. Renaming any of them makes earlier saved values unreachable, and
    /// LoadPrefs then falls back to its defaults.
    /// </summary>
    private string REVIEW_STATE_KEY           = "NOW_REVIEW_STATE";

    
    private string TARGET_FPS_KEY             = "TARGET_FPS";

    private string QUALITY_KEY                = "QUALITY";

    private string m_PrefsKeyLanguageSetting  = "LANGUAGE_KEY";

    private string RANDOM_SUPPORT_KEY         = "RANDOM_SUPPORT";

    private string SHIP_TYPE_KEY              = "SHIP_TYPE";

    private string EFFECT_SETTING             = "EFFECT_SETTING";

    private string GAME_SPEED_KEY             = "GAME_SPEED";

    /// <summary>
    /// NONE means the region has not been resolved yet; RegionCode fills it on first read and
    /// ResetDontDestroyManager clears it again.
    /// </summary>
    private REGION m_Region;

    /// <summary>
    /// Screen height divided by screen width, computed in Start; it stays 0 until then, so any
    /// resolution computed earlier would get a height of 0.
    /// </summary>
    private float m_Rate;

    private FRAMERATE m_CurrentTargetFps = FRAMERATE.FPS_60;

    private QUALITY m_CurrentQuality;

    private RANDOM_SUPPORT m_CurrentSupport = RANDOM_SUPPORT.None;

    /// <summary>
    /// Not saved; it keeps this default until SetDifficulty is called, for example by GameStart
    /// before the tutorial run.
    /// </summary>
    private DIFFICULTY m_CurrentDifficulty = DIFFICULTY.StarFighter;

	private SHIP_TYPE  m_CurrentShipType   = SHIP_TYPE.None;

    /// <summary>
    /// Cycles through 1.0, _fast and _slow in ChangeGameSpeed and divides the play time in
    /// ResetGameTimer.
    /// </summary>
    private float m_CurrentGameSpeed = 1.0f;

	private bool m_VisibleEffect = true;

    public bool m_IsPleaseReview = false;
    public bool m_IsLogin = false;

    public PaletteData[] m_PaletteArray = new PaletteData[0];
    public Sprite[] m_WeaponSprite;

    public int m_InterAdCount = 0;
    /// <summary>
    /// ResetGameTimer reads this, adds its speed-adjusted value to m_InterAdTimer and the gift
    /// timer, then sets it back to 0.
    /// </summary>
    public float m_GamingTimer = 0.0f;
    public float m_InterAdTimer = 0.0f;



    /// <summary>
    /// Resolves the region lazily: the saved value if there is one, otherwise the device language,
    /// which is then saved so later reads use PlayerPrefs.
    /// </summary>
    public REGION RegionCode
    { 
        get 
        {
            if (m_Region == REGION.NONE)
            {
                int prefsData = PlayerPrefs.GetInt(m_PrefsKeyLanguageSetting, -1);

                // A missing key returns -1 and counts as unset, and so does a saved 0. For
                // example, a first launch on a Japanese-language device yields JAPANESE and saves
                // it.
                if (prefsData <= 0)
                {
                    bool isJapan = Application.systemLanguage == SystemLanguage.Japanese;

                    if (isJapan)
                    {
                        m_Region = REGION.JAPANESE;
                    }
                    else
                    {
                        m_Region = REGION.OTHER;
                    }

                    //端末と同じ言語設定に書き換える
                    SaveLanguageSetting();
                }
                else
                {
                    // Any positive saved number is cast straight to REGION without a range check.
                    m_Region = (REGION)prefsData;
                }

            }


            return m_Region;

        }

    }

    public DIFFICULTY CurrentDifficulty
    {
        get{ return m_CurrentDifficulty;}
    }

	public SHIP_TYPE CurrentShipType
	{
		get{ return m_CurrentShipType; }
	}

    void Awake()
    {
        // 重複したインスタンスを対処
        if( I != null)
        {
            Destroy( gameObject);
            return;
        }

        // シーンが切り替わってもオブジェクトが破棄させないようにする
        I = this;
        DontDestroyOnLoad(gameObject);
    }



	public REVIEW_STATE NowReviewState
	{
		get{ return m_ReviewPanelState; }
		// Each assignment is written to PlayerPrefs at once, and LoadPrefs reads it back on the
		// next launch.
		set
		{
			m_ReviewPanelState = value;
			PlayerPrefs.SetInt( REVIEW_STATE_KEY, (int)value );
		}
	}

	public bool VisibleEffect
	{
		get{ return m_VisibleEffect; }
	}

    public bool RegionIsJapan()
    {
        // Goes through RegionCode, so the first call may resolve the region and save it.
        if (RegionCode == REGION.JAPANESE)
        {
            return true;
        }

        return false;
    }

	// Use this for initialization
	void Start ()
    {
        // Must come before LoadPrefs, because LoadPrefs calls SetResolution, which multiplies by
        // this ratio.
        m_Rate = ( float )Screen.height / ( float )Screen.width;

		DOTween.Init();
        LoadPrefs();
        RankingUtility.Auth();

    }

    /// <summary>
    /// Defaults when a key is missing are 60 FPS, High quality, review state First, no support, no
    /// ship type, effects on and speed 1.0.
    /// </summary>
    public void LoadPrefs()
    {
        //FPS設定
        m_CurrentTargetFps = (FRAMERATE)PlayerPrefs.GetInt(TARGET_FPS_KEY, (int)FRAMERATE.FPS_60);
        // Any saved frame-rate value other than FPS_60 gives 30.
        if (m_CurrentTargetFps == FRAMERATE.FPS_60)
        {
            Application.targetFrameRate = 60;
        }
        else
        {
            Application.targetFrameRate = 30;
        }


        
        SetResolution();

		m_ReviewPanelState = (REVIEW_STATE)PlayerPrefs.GetInt( REVIEW_STATE_KEY, (int)REVIEW_STATE.First );

        m_CurrentSupport = (RANDOM_SUPPORT)PlayerPrefs.GetInt(RANDOM_SUPPORT_KEY, (int)RANDOM_SUPPORT.None);
		m_CurrentShipType = (SHIP_TYPE)PlayerPrefs.GetInt( SHIP_TYPE_KEY, (int)SHIP_TYPE.None );
		// Effects are stored as 1 or 0, and any stored value other than 1 means off.
		m_VisibleEffect = PlayerPrefs.GetInt(EFFECT_SETTING, 1) == 1;
        m_CurrentGameSpeed = PlayerPrefs.GetFloat(GAME_SPEED_KEY, 1.0f);



    }

    /// <summary>
    /// 解像度を設定する
    /// </summary>
    public void SetResolution()
    {
        bool isFullScreen = true;
        int refreshRate = 60;

        // The quality is read again from PlayerPrefs rather than from the field, so a value saved
        // by ChangeQuality takes effect here.
        m_CurrentQuality = (QUALITY)PlayerPrefs.GetInt(QUALITY_KEY, (int)QUALITY.High);
        if (m_CurrentQuality == QUALITY.High)
        {
            m_Width = 1920;
        }
        else
        {
            m_Width = 1280;
        }

        int width = m_Width;
        // The height follows the screen aspect ratio and is truncated. For example, with m_Rate
        // 0.5625, High quality gives 1920x1080 and Low gives 1280x720.
        int height = (int)(m_Width * m_Rate); 
        Screen.SetResolution(width, height, isFullScreen, refreshRate);
    }

    //ゲーム開始
    public void ResetDontDestroyManager()
	{
        // Clears only the cached region, so the next RegionCode read reloads it from PlayerPrefs
        // or the device language.
        m_Region = REGION.NONE;
    }

	public void SetDifficulty( DIFFICULTY _diff )
	{
		// Kept in memory only and not written to PlayerPrefs.
		m_CurrentDifficulty = _diff;
	}

	public void SetShipType( SHIP_TYPE _type )
	{
		m_CurrentShipType = _type;
		// Saved at once and restored by LoadPrefs.
		PlayerPrefs.SetInt( SHIP_TYPE_KEY, (int)m_CurrentShipType );
	}

	public void SetMode( MODE _mode )
	{
		m_CurrentMode = _mode;
	}

	public void SetTerraDistance( TERRA_DISTANCE _type )
	{
		m_CurrentTerraDistance = _type;
	}

    /// <summary>
    /// 言語設定を入れ替える
    /// </summary>
    public void ChangeLanguageSetting()
    {
        // Reading RegionCode first resolves a NONE region, so the toggle starts from the real
        // current value. The region then flips between JAPANESE and OTHER and is saved.
        if( RegionCode == REGION.JAPANESE)
        {
            m_Region = REGION.OTHER;
        }
        else
        {
            m_Region = REGION.JAPANESE;
        }

        SaveLanguageSetting();
    }

    public void ChangeGameSpeed()
    {

        // Gives the cycle 1.0 → 1.2 → 0.9 → 1.0. A speed of 1.0 matches neither bound and becomes
        // _fast, 1.2 meets _fast and becomes _slow, and 0.9 meets _slow and becomes 1.0. Any other
        // saved value in between, such as 1.1, also becomes 1.2.
        if( m_CurrentGameSpeed <= _slow)
        {
            m_CurrentGameSpeed = 1.0f;
        }
        else if( m_CurrentGameSpeed >= _fast)
        {
            m_CurrentGameSpeed = _slow;

        }
        else
        {
            m_CurrentGameSpeed = _fast;

        }

        PlayerPrefs.SetFloat(GAME_SPEED_KEY, m_CurrentGameSpeed);
    }

    /// <summary>
    /// These two values are both the speeds that are set and the thresholds that are compared, so
    /// changing one changes both roles.
    /// </summary>
    private float _slow = 0.9f;

    private float _fast = 1.2f;


    /// <summary>
    /// 言語設定をキーに保存する
    /// </summary>
    public void SaveLanguageSetting()
    {
        PlayerPrefs.SetInt(m_PrefsKeyLanguageSetting, (int)m_Region);
    }

    /// <summary>
    /// キャッシュを入手する
    /// </summary>
    public void GetLostCash(int _Value)
    {
        // _Value may be negative, and the clamp keeps the result between 0 and CASH_MAX. For
        // example, 100 cash plus -300 gives -200, which becomes 0 before it is saved.
        LocalDataMgr.I.m_GameData.m_Cash += _Value;
        LocalDataMgr.I.m_GameData.m_Cash = Mathf.Clamp(LocalDataMgr.I.m_GameData.m_Cash, 0, CommonDefine.CASH_MAX);
        LocalDataMgr.I.Save(LOCAL_DATA.GameData);
    }

    /// <summary>
    /// ＦＰＳを変更する
    /// </summary>
    public void ChangeFPS()
    {
        // Applies the new frame rate to Application at once, unlike quality, and saves it.
        if (m_CurrentTargetFps == FRAMERATE.FPS_60)
        {
            Application.targetFrameRate = 30;
            m_CurrentTargetFps = FRAMERATE.FPS_30;
        }
        else
        {

            Application.targetFrameRate = 60;
            m_CurrentTargetFps = FRAMERATE.FPS_60;
        }

        PlayerPrefs.SetInt(TARGET_FPS_KEY, (int)m_CurrentTargetFps);
    }

    public FRAMERATE CurrentTargetFps
    {
        get { return m_CurrentTargetFps; }
    }

    /// <summary>
    /// 画質を変更する
    /// </summary>
    public void ChangeQuality()
    {
        // Only the field and PlayerPrefs change here; the screen resolution follows when
        // SetResolution runs next, for example from LoadPrefs.
        if (m_CurrentQuality == QUALITY.High)
        {
            m_CurrentQuality = QUALITY.Low;
        }
        else
        {
            m_CurrentQuality = QUALITY.High;
        }

        PlayerPrefs.SetInt(QUALITY_KEY, (int)m_CurrentQuality);

    }


    public QUALITY CurrentQuality
    {
        get { return m_CurrentQuality; }
    }

    /// <summary>
    /// 画面エフェクトを変更する
    /// </summary>
    public void ChangeEffectSetting()
    {
        // Written as 1 or 0, the format LoadPrefs compares against.
        m_VisibleEffect = !m_VisibleEffect;
        if (m_VisibleEffect)
        {
            PlayerPrefs.SetInt(EFFECT_SETTING, 1);
        }
        else
        {
            PlayerPrefs.SetInt(EFFECT_SETTING, 0);
        }        
    }

    /// <summary>
    /// ランダムサポート変更
    /// </summary>
    public void SetRandomSupport(int _no)
    {
        // Any int is cast to RANDOM_SUPPORT and saved as given, without a range check.
        m_CurrentSupport = (RANDOM_SUPPORT)_no;
        PlayerPrefs.SetInt(RANDOM_SUPPORT_KEY, _no);
    }

    public RANDOM_SUPPORT CurrentSupport
    {
        get { return m_CurrentSupport; }
    }

    /// <summary>
    /// ゲームモード識別
    /// </summary>

    public MODE CurrentMode
    {
        get { return m_CurrentMode; }
    }

    public bool IsModeMain
    {
        get{ return (m_CurrentMode == MODE.Main); }
    }

    public bool IsModeVoyage
    {
        get{ return (m_CurrentMode == MODE.Voyage); }
    }

    public bool IsModeTowardsTerra
    {
        get { return (m_CurrentMode == MODE.TowardsTerra); }
    }

    public TERRA_DISTANCE CurrentTerraDistance
    {
        get { return m_CurrentTerraDistance; }
    }

    public float CurrentGameSpeedSetting
    {
        get { return m_CurrentGameSpeed; }
    }


    /// <summary>
    /// ゲームタイマーをリセットする
    /// </summary>
    public void ResetGameTimer()
    {
        // Play time is divided by the game speed; for example, 120 seconds at speed 1.2 adds 100
        // to the ad timer.
        float timer = GameArchive.I.m_GamingTimer / m_CurrentGameSpeed;
        m_InterAdTimer += timer;

        // The gift timer grows only while no gift is held, and only in this case is GameData
        // saved.
        if (!LocalDataMgr.I.m_GameData.m_HaveGift)
        {
            LocalDataMgr.I.m_GameData.m_GiftTimer += (int)timer;
            // The time is truncated to whole seconds before it is added. When the total passes
            // NEED_GIFT_TIME (strictly greater), the gift is granted and the timer restarts at 0,
            // discarding the surplus.
            if (LocalDataMgr.I.m_GameData.m_GiftTimer > CommonDefine.NEED_GIFT_TIME)
            {
                LocalDataMgr.I.m_GameData.m_HaveGift = true;
                LocalDataMgr.I.m_GameData.m_GiftTimer = 0;
            }

            LocalDataMgr.I.Save(LOCAL_DATA.GameData);
        }

        m_GamingTimer = 0f;
    }

    //対象機種のレベルを取得する
    public int GetUpgradeLv(UPGRADE _upgradeType, WEAPON_TYPE _weaponType, int _weaponElementNo, UPGRADE_SHIP _upgradeShipType = UPGRADE_SHIP.None, UPGRADE_BOMB _upgradeBombType = UPGRADE_BOMB.None )
    {
        // Ship levels use _upgradeShipType, Weapon levels use _weaponType plus element 0, 1 or 2,
        // Bomb levels use _upgradeBombType and Drone levels use element 0, 1 or 2. An unknown
        // sub-selection logs an error and returns 0, and an unknown _upgradeType returns 0 without
        // a log.
        int _retLv = 0;
        switch (_upgradeType)
        {
            case UPGRADE.Ship:
                switch( _upgradeShipType )
                {
                    case UPGRADE_SHIP.Remain:
                        _retLv = LocalDataMgr.I.m_UpgradeData.RemainLv;
                        break;
                    case UPGRADE_SHIP.WeaponScaner:
                        _retLv = LocalDataMgr.I.m_UpgradeData.WeaponScanerLv;
                        break;
                    case UPGRADE_SHIP.Size:
                        _retLv = LocalDataMgr.I.m_UpgradeData.ShipSizeLv;
                        break;
                    default:
                        Debug.LogError("存在しないLvです");
                        break;
                }
                break;
            case UPGRADE.Weapon:
                // When the weapon type matches no case, this empty object remains, so reading any
                // of its levels gives 0.
                UpgradeWeaponData _data = new UpgradeWeaponData();
                switch (_weaponType)
                {
                    case WEAPON_TYPE.SingleShot:
                        _data = LocalDataMgr.I.m_UpgradeData.m_SingleShotData;
                        break;
                    case WEAPON_TYPE.DubbleShot:
                        _data = LocalDataMgr.I.m_UpgradeData.m_DoubleShotData;
                        break;
                    case WEAPON_TYPE.Way3:
                        _data = LocalDataMgr.I.m_UpgradeData.m_Way3Data;
                        break;
                    case WEAPON_TYPE.Penetrate:
                        _data = LocalDataMgr.I.m_UpgradeData.m_PenetrateData;
                        break;
                    case WEAPON_TYPE.Laser:
                        _data = LocalDataMgr.I.m_UpgradeData.m_LaserData;
                        break;
                    case WEAPON_TYPE.ShotGun:
                        _data = LocalDataMgr.I.m_UpgradeData.m_ShotGunData;
                        break;
                    case WEAPON_TYPE.Mine:
                        _data = LocalDataMgr.I.m_UpgradeData.m_MineData;
                        break;
                    case WEAPON_TYPE.Spike:
                        _data = LocalDataMgr.I.m_UpgradeData.m_SpikeData;
                        break;
                    case WEAPON_TYPE.Engine:
                        _data = LocalDataMgr.I.m_UpgradeData.m_ThrusterData;
                        break;
                    case WEAPON_TYPE.Missile:
                        _data = LocalDataMgr.I.m_UpgradeData.m_MissileData;
                        break;
                    case WEAPON_TYPE.BouncyShot:
                        _data = LocalDataMgr.I.m_UpgradeData.m_BouncyShotData;
                        break;
                    case WEAPON_TYPE.Armor:
                        _data = LocalDataMgr.I.m_UpgradeData.m_ArmorData;
                        break;
                    default:
                        Debug.LogError("存在しないLvです");
                        break;
                }

                switch (_weaponElementNo)
                {
                    case 0:
                        _retLv = _data.AppearanceRateLv;
                        break;
                    case 1:
                        _retLv = _data.Value01Lv;
                        break;
                    case 2:
                        _retLv = _data.Value02Lv;
                        break;
                    default:
                        Debug.LogError("存在しないLvです");
                        break;
                }
                break;
            case UPGRADE.Bomb:
                switch (_upgradeBombType)
                {
                    case UPGRADE_BOMB.Num:
                        // Num maps to BombDamageLv; UpgradeLv uses the same mapping, and the two
                        // methods must stay in step.
                        _retLv = LocalDataMgr.I.m_UpgradeData.BombDamageLv;
                        break;
                    case UPGRADE_BOMB.Range:
                        _retLv = LocalDataMgr.I.m_UpgradeData.BombRangeLv;
                        break;
                    case UPGRADE_BOMB.Time:
                        _retLv = LocalDataMgr.I.m_UpgradeData.BombTimeLv;
                        break;

                    default:
                        Debug.LogError("存在しないLvです");
                        break;
                }
                break;
            case UPGRADE.Drone:
                switch (_weaponElementNo)
                {
                    case 0:
                        _retLv = LocalDataMgr.I.m_UpgradeData.DroneType;
                        break;
                    case 1:
                        _retLv = LocalDataMgr.I.m_UpgradeData.DroneEffect;
                        break;
                    case 2:
                        _retLv = LocalDataMgr.I.m_UpgradeData.DroneSlot;
                        break;
                    default:
                        Debug.LogError("存在しないLvです");
                        break;
                }
                break;
            default:
                break;
        }

        return _retLv;
    }

    //対象機種のレベルを上げる
    public void UpgradeLv(UPGRADE _upgradeType, WEAPON_TYPE _weaponType, int _weaponElementNo, UPGRADE_SHIP _upgradeShipType = UPGRADE_SHIP.None, UPGRADE_BOMB _upgradeBombType = UPGRADE_BOMB.None)
    {
        // Uses the same mapping as GetUpgradeLv and raises one level by 1 with no upper limit.
        // UpgradeData is saved even when the selection matched nothing.
        switch (_upgradeType)
        {
            case UPGRADE.Ship:
                switch (_upgradeShipType)
                {
                    case UPGRADE_SHIP.Remain:
                        LocalDataMgr.I.m_UpgradeData.RemainLv++;
                        break;
                    case UPGRADE_SHIP.WeaponScaner:
                        LocalDataMgr.I.m_UpgradeData.WeaponScanerLv++;
                        break;
                    case UPGRADE_SHIP.Size:
                        LocalDataMgr.I.m_UpgradeData.ShipSizeLv++;
                        break;
                    default:
                        Debug.LogError("存在しないLvです");
                        break;
                }
                break;
            case UPGRADE.Weapon:
                // UpgradeWeaponData is a class, so after the switch _data refers to the stored
                // object and the += below changes saved data. An unmatched weapon type increments
                // this throwaway object instead.
                UpgradeWeaponData _data = new UpgradeWeaponData();
                switch (_weaponType)
                {
                    case WEAPON_TYPE.SingleShot:
                        _data = LocalDataMgr.I.m_UpgradeData.m_SingleShotData;
                        break;
                    case WEAPON_TYPE.DubbleShot:
                        _data = LocalDataMgr.I.m_UpgradeData.m_DoubleShotData;
                        break;
                    case WEAPON_TYPE.Way3:
                        _data = LocalDataMgr.I.m_UpgradeData.m_Way3Data;
                        break;
                    case WEAPON_TYPE.Penetrate:
                        _data = LocalDataMgr.I.m_UpgradeData.m_PenetrateData;
                        break;
                    case WEAPON_TYPE.Laser:
                        _data = LocalDataMgr.I.m_UpgradeData.m_LaserData;
                        break;
                    case WEAPON_TYPE.ShotGun:
                        _data = LocalDataMgr.I.m_UpgradeData.m_ShotGunData;
                        break;
                    case WEAPON_TYPE.Mine:
                        _data = LocalDataMgr.I.m_UpgradeData.m_MineData;
                        break;
                    case WEAPON_TYPE.Spike:
                        _data = LocalDataMgr.I.m_UpgradeData.m_SpikeData;
                        break;
                    case WEAPON_TYPE.Engine:
                        _data = LocalDataMgr.I.m_UpgradeData.m_ThrusterData;
                        break;
                    case WEAPON_TYPE.Missile:
                        _data = LocalDataMgr.I.m_UpgradeData.m_MissileData;
                        break;
                    case WEAPON_TYPE.BouncyShot:
                        _data = LocalDataMgr.I.m_UpgradeData.m_BouncyShotData;
                        break;
                    case WEAPON_TYPE.Armor:
                        _data = LocalDataMgr.I.m_UpgradeData.m_ArmorData;
                        break;
                    default:
                        Debug.LogError("存在しないLvです");
                        break;
                }

                switch (_weaponElementNo)
                {
                    case 0:
                        _data.AppearanceRateLv += 1;
                        break;
                    case 1:
                        _data.Value01Lv += 1;
                        break;
                    case 2:
                        _data.Value02Lv += 1;
                        break;
                    default:
                        Debug.LogError("存在しないLvです");
                        break;
                }
                break;
            case UPGRADE.Bomb:
                switch (_upgradeBombType)
                {
                    case UPGRADE_BOMB.Num:
                        LocalDataMgr.I.m_UpgradeData.BombDamageLv += 1;
                        break;
                    case UPGRADE_BOMB.Range:
                        LocalDataMgr.I.m_UpgradeData.BombRangeLv += 1;
                        break;
                    case UPGRADE_BOMB.Time:
                        LocalDataMgr.I.m_UpgradeData.BombTimeLv += 1;
                        break;
                    default:
                        Debug.LogError("存在しないLvです");
                        break;
                }
                break;
            case UPGRADE.Drone:
                switch (_weaponElementNo)
                {
                    case 0:
                        LocalDataMgr.I.m_UpgradeData.DroneType += 1;
                        break;
                    case 1:
                        LocalDataMgr.I.m_UpgradeData.DroneEffect += 1;
                        break;
                    case 2:
                        LocalDataMgr.I.m_UpgradeData.DroneSlot += 1;
                        break;
                    default:
                        Debug.LogError("存在しないLvです");
                        break;
                }
                break;
            default:
                break;
        }

        LocalDataMgr.I.Save(LOCAL_DATA.UpgradeData);
    }

}
