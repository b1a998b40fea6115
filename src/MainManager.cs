/*
 * Holds one run's gameplay state for a scrolling shooter as a scene singleton. InitMain has to run
 * first at run start: it turns upgrade levels into weapon, ship, bomb and drone values, builds the
 * bullet and money pools, sets up an 11 by 11 weapon slot grid around the ship core and applies
 * the chosen support bonus. During play, UpdateTimer drives the mode-specific timers and spawns,
 * weapons enter through RcvSetWeapon and leave through RcvBreakWeapon, and kill, pickup, bomb,
 * miss and drone events change score, cash, lives and the enemy target. Other singletons such as
 * GameArchive, UpgradeMaster, MainBinder, SoundMgr, StageMgr and MainFlow supply settings and
 * receive the resulting state changes.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;


public class MainManager : MonoBehaviour
{
	static	public	MainManager	I{ get; private set; }


	/// <summary>
	/// Indexed by (int)PLAYER_BULLET. InitMain builds pools only for index 1 and up.
	/// </summary>
	[SerializeField]	private	BulletData[]	m_BulletDataArray;
	[SerializeField]	private	Transform		m_BulletParent;
	[SerializeField]	private	Transform		m_BombTransf;
	/// <summary>
	/// Fetched from m_BombTransf in Start and driven by RcvUseBomb.
	/// </summary>
	private	StageBomb		m_PlayerBomb;
	private	bool			m_IsUsingBomb;
	/// <summary>
	/// Lives left. It goes below zero on the last miss, which is what IsPlayerDeath checks, and
	/// InitMain replaces this initial value from the Remain upgrade.
	/// </summary>
	private	int				m_PlayerRemain	= 2;
	/// <summary>
	/// Cleared when a resurrection is first offered. InitMain does not reset it, so the offer can
	/// come only once per manager instance.
	/// </summary>
	private	bool			m_CanResurrection	= true;
	/// <summary>
	/// Indexed by (int)DRONE_TYPE in SetDrone.
	/// </summary>
	[SerializeField]	private	DronePrefabData[]	m_DroneDataArray;


	[SerializeField]	private	Transform		m_WeaponParent;
	/// <summary>
	/// Weapons attached this run, appended by RcvSetWeapon. CheckTriggerEnter walks this list, and
	/// entries whose hp has reached zero are skipped there.
	/// </summary>
	private	List< WeaponData >		m_EquipedWeaponDataList	= new List<WeaponData>();
	/// <summary>
	/// An enemy whose edge is farther than this from the player is not tested against the weapons.
	/// </summary>
	[SerializeField]	private	float			m_DistanceMaxEnemyAndWeapon	= 10;
	/// <summary>
	/// The slot grid, indexed [row, column] (that is, [y, x]). Each cell holds an (int)WEAPON_TYPE,
	/// with 0 meaning empty, and the centre cell is set to 1 as the ship core.
	/// </summary>
	private	int[,]			m_HaveWeapon;
	/// <summary>
	/// Same size as m_HaveWeapon. SetWeaponSetter creates the markers lazily and later only toggles
	/// their colliders.
	/// </summary>
	private	WeaponSetter [,]		m_WeaponSetterArray;
	[SerializeField]	private	GameObject		m_WeaponSetterPrefab;
	[SerializeField]	private	Transform		m_WeaponSetterParent;
	[SerializeField]	private	Transform		m_SieldTranf;


	/// <summary>
	/// Counts down per stage in the normal mode.
	/// </summary>
	private	float			m_StageTimer;
	/// <summary>
	/// Counts up from zero in TowardsTerra mode.
	/// </summary>
	private	float			m_TowardsTimer;
	/// <summary>
	/// m_TowardsTimer floored to two decimals for display.
	/// </summary>
	private	float			m_TempTowardsTimer;
	/// <summary>
	/// The whole-second part of m_StageTimer at the last spawn check, so enemy spawn checks run
	/// once per second.
	/// </summary>
	private	int				PreTime;
	[SerializeField]	private	Text			m_StageTimerText;
	
	[SerializeField]	private	int				m_CurrentStageNo;
	public	int CurrentStageNo{ get{ return m_CurrentStageNo; } }

	[SerializeField]	private	GameObject		m_MoneyPrefab;
	[SerializeField]	private	Transform		m_MoneyParent;

	private	Transform		m_EnemyTargetTransf;
	public	Transform		EnemyTargetTransf{ get{ return m_EnemyTargetTransf; } }
	/// <summary>
	/// Remembered so that only the drone that applied an effect can revert it in FuncEndDrone.
	/// </summary>
	private	DroneData		m_CurrentCashDrone;
	private	DroneData		m_CurrentDecoyDrone;


	/// <summary>
	/// Bosses spawned for the current fight. RcvKillEnemy scans this list to decide whether any
	/// boss is still alive.
	/// </summary>
	public	List< EnemyCommonParam >	m_BossParams	= new List< EnemyCommonParam> ();

	/// <summary>
	/// Next slot in the 100-entry money ring pool.
	/// </summary>
	private	int				m_MoneyCount;
	private	int				m_CurrentMusicNo;
	/// <summary>
	/// True during a bomb and from a miss until EndNoDamage runs. While set it blocks further
	/// misses and bombs and all weapon damage.
	/// </summary>
	private	bool			m_IsNoDamage;
	public	bool			IsNoDamage{ get{return m_IsNoDamage; } }
	private	bool			m_BossIsAlive;
	/// <summary>
	/// Side length of the slot grids. InitMain sets it to 11 before allocating them.
	/// </summary>
	private	int				m_MaxSlot;
	private	int				m_RateFindWeapon;
	public	float			StageTimer{ get{return m_StageTimer; } }
	public	float			TerraTimer{ get{return m_TowardsTimer; } }
	private int		m_MaxEquipWeapon;
	private int		m_EquipedWeaponNum	= 0;
	/// <summary>
	/// Movement multiplier. It starts at 1, OverDrive sets it to 1.15, and each engine adds its
	/// share on attach and removes it on break.
	/// </summary>
	public	float			m_MoveSpeedRate	= 1;
	public	float			MoveSpeedRate{ get{return m_MoveSpeedRate; } }
	private	int				m_BombNum;
	private	float			m_BombRange	= 10;
	private	float			m_BombTime	= 1;
	public	float			TimeBombTime{ get{ return m_BombTime; } }


	private	int				m_DroneTypeNo;
	private	float			m_DroneEffect;
	private	int				m_DroneNum;
	private	float			m_RateDropCash;


	/// <summary>
	/// m_Score is the run total. m_StageScore collects kills during a normal-mode stage and is
	/// folded into m_Score by StartUpdateScore.
	/// </summary>
	private	int		m_Score;
	private	int		m_StageScore;
	private	float	m_StageRate	= 1;
	private	int		m_Cash;
	private	int		m_CurrentModeHighscore;
	public	int			Score{ get{ return m_Score; } }
	public	int			Cash{ get{ return m_Cash; } }
	/// <summary>
	/// The values shown on screen, tweened toward m_Score and m_StageScore.
	/// </summary>
	private	int		m_TempScore;
	private	int		m_TempStageScore;
	/// <summary>
	/// The setter writes the score text. Outside Voyage it also writes the large direct-score text
	/// and switches the rainbow effect on the first time the value passes the mode's high score.
	/// </summary>
	public	int		TempScore{
		get{ return m_TempScore; }
		set{
			m_TempScore	= value;
			m_ScoreText.text	= m_TempScore.ToString();
			if( !GameArchive.I.IsModeVoyage )
			{
				m_DirectScoreText.text	= m_TempScore.ToString();
				if( m_TempScore > m_CurrentModeHighscore
					&& !m_DirectScoreRainbow.enabled )
				{
					m_DirectScoreText.color	= Color.white;
					m_DirectScoreRainbow.enabled	= true;
				}
			}
		}
	}
	public	int		TempStageScore{
		get{ 
			return m_TempStageScore;
		}
		set{
			m_TempStageScore	= value;
			m_StageScoreText.text	= m_TempStageScore.ToString();
		}
	}

	/// <summary>
	/// Per-weapon tables indexed by (int)WEAPON_TYPE and filled from index 1, so index 0 stays
	/// zero.
	/// </summary>
	private	float[]	m_AllWeaponAppearanceRate;
	private	float[]	m_AllWeaponValue01;
	private	float[]	m_AllWeaponValue02;
	/// <summary>
	/// Multiplies both weapon and bomb damage. AddWeaponPower sets it to 1.25.
	/// </summary>
	private	float	m_AttackDamageRate	= 1;
	private	int[]	m_AllWeaponDamages;
	public	float	m_AddRateFindWeapon;
	private	float	m_AddRateDropCash	= 1;
	private	float	m_AddTimetoShield;

	public	bool	m_SinglePenetrate;
	public	bool	m_FindSameWeapon;
	/// <summary>
	/// Set to 2 while a cash drone is active, which doubles the cash drop chance.
	/// </summary>
	private	float	m_CashDroneRate	= 1;


	/// <summary>
	/// Queue of broken weapons waiting for FuncBreakWeapon.
	/// </summary>
	private	List< WeaponData >		m_StockBreakWeapon	= new List< WeaponData>();




	[SerializeField]	private	Text		m_ScoreText;
	[SerializeField]	private	Text		m_DirectScoreText;
	[SerializeField]	private	Transform	m_DirectScoreTransf;
	[SerializeField]	private	RainbowText	m_DirectScoreRainbow;
	[SerializeField]	private	CanvasGroup	m_DirectScoreCanvasG;
	[SerializeField]	private	Text		m_StageScoreText;
	[SerializeField]	private	Text		m_StageRateText;
	[SerializeField]	private	Text		m_CashText;
	[SerializeField]	private	Text		m_BombNumText;
	[SerializeField]	private	Image		m_TimerBarImage;
	[SerializeField]	private	Text		m_SupportText;

	[SerializeField]	private	GameObject	m_DroneButtonPrefab;
	[SerializeField]	private	Transform	m_DroneButtonParent;



	public	float	m_SpawnEnemyDirectTime	= 1;

	public	bool	m_ShowRewardAd	= false;
	private	bool	m_IsMinSound;

	/// <summary>
	/// Ring pool of 100 coin objects. When it wraps, the oldest coin is reused even if it is still
	/// showing.
	/// </summary>
	private	Transform[]		m_MoneyPoolTransf	= new Transform[100];
	private	SpriteRenderer[]	m_MoneyPoolSpriteR	= new SpriteRenderer[100];
	/// <summary>
	/// Per-threshold flags and distances for the Terra bonus cash, allocated only in TowardsTerra
	/// mode.
	/// </summary>
	private	bool[]			m_SpawnTerraCash;
	private	float[]			m_SpawnTerraCashDistance;

	public	bool	m_DebugManyWeapon;
	public	bool	m_DebugScorex100;
	public	bool	m_DebugMoneyx100;
	public	bool	m_NoWeaponDamage;
	public	bool	m_NoDeathEnemy;

	/// <summary>
	/// How many more PlayRandomMusic calls keep the current track before a new one is picked.
	/// </summary>
	private	int		m_BgmChangeSkipCount;









	void Awake()
	{
		if( I!= null )
		{
			Destroy( gameObject );
			return;
		}
		I	= this;
	}


	// Use this for initialization
	void Start ()
	{
		// The bomb stays invisible at zero scale until RcvUseBomb scales it to m_BombRange.
		m_BombTransf.localScale	= Vector3.zero;
		m_PlayerBomb	= m_BombTransf.GetComponent< StageBomb >();
	}

	//----------------------
	//->@ 初期化制御 : StageStart
	//----------------------
	public	void	InitMain()
	{
		// Resets all per-run values before reading upgrades, so nothing carries over from an
		// earlier run through these fields.
		m_CurrentStageNo	= 1;
		m_CurrentMusicNo	= 0;
		m_MoneyCount	= 0;


		m_Score	= 0;
		m_StageScore	= 0;
		m_StageRate	= 1;
		m_Cash	= 0;
		m_TempScore	= 0;
		m_TempStageScore	= 0;
		m_RateDropCash	= CommonDefine.RATE_DROP_MONEY;
		m_AttackDamageRate	= 1;
		m_AddRateFindWeapon	= 0;
		m_BombNum	= 0;
		m_PlayerRemain	= 0;
		m_AddTimetoShield	= 0;
		m_SinglePenetrate	= false;
		m_FindSameWeapon	= false;
		m_MoveSpeedRate	= 1;
		m_MaxSlot	= 11;
		m_CashDroneRate	= 1;
		m_SpawnEnemyDirectTime	= CommonDefine.ENEMY_SPAWN_FADE_TIME;
		m_BossParams	= new List<EnemyCommonParam>();
		m_CurrentModeHighscore	= 0;
		// Only Main and Voyage have a stored high score to compare against. Other modes keep 0.
		switch( GameArchive.I.CurrentMode ) {
		case	MODE.Main:
			m_CurrentModeHighscore	= LocalDataMgr.I.m_RankingData.NewHighscore;
			break;
		case	MODE.Voyage:
			m_CurrentModeHighscore	= LocalDataMgr.I.m_RankingData.NewHighYoyageScore;
			break;
		}



		m_EquipedWeaponDataList.Clear();
		// Counts one run start toward the interstitial ad counter.
		GameArchive.I.m_InterAdCount++;

		// Enemies aim at the player until a decoy drone replaces this target.
		m_EnemyTargetTransf	= PlayerControler.I.GetPlayerTransf;
		
		UpdateStageScore();
		UpdateStageRate();
		UpdateMoney();


		//	武装出現率取得
		int	appearCount	= 0;	float appearTotal	= 0;
		m_AllWeaponAppearanceRate	= new float[ System.Enum.GetValues(typeof( WEAPON_TYPE ) ).Length ];
		for( int i = 1; i < m_AllWeaponAppearanceRate.Length; i++ )
		{
			int		lv	= GameArchive.I.GetUpgradeLv(
				UPGRADE.Weapon, (WEAPON_TYPE)i, 0, UPGRADE_SHIP.None, UPGRADE_BOMB.None );
			float	rateValue	= 0;
			// A weapon at level 0 gets rate 0 and does not count toward appearCount, so it never
			// receives the bonus share added below.
			if( lv > 0 )
			{
				rateValue	= UpgradeMaster.I.GetValue(
					lv,
					UPGRADE.Weapon, (WEAPON_TYPE)i, 0, UPGRADE_SHIP.None, UPGRADE_BOMB.None );
				appearCount++;
				appearTotal	+= rateValue;
			}
			else
			{
				rateValue	= 0;
			}
			m_AllWeaponAppearanceRate[i]	= rateValue;
		}
		m_AllWeaponValue01	= new float[ System.Enum.GetValues(typeof( WEAPON_TYPE ) ).Length ];
		m_AllWeaponDamages	= new int[ System.Enum.GetValues(typeof( WEAPON_TYPE ) ).Length ];
		for( int i = 1; i < m_AllWeaponValue01.Length; i++ )
		{
			int		lv	= GameArchive.I.GetUpgradeLv(
				UPGRADE.Weapon, (WEAPON_TYPE)i, 1, UPGRADE_SHIP.None, UPGRADE_BOMB.None );
			float	value01	= UpgradeMaster.I.GetValue( lv,
				UPGRADE.Weapon, (WEAPON_TYPE)i, 1, UPGRADE_SHIP.None, UPGRADE_BOMB.None );
			m_AllWeaponValue01[i]	= value01;
			// Falls back to 10 when master data has no entry. The value is then scaled by the
			// value01 upgrade and truncated, so 20 with 1.5 gives 30.
			int	damage	= 10;
			WeaponParam	weaponParam	= MasterData.I.GetWeaponParam( (WEAPON_TYPE)i );
			if( weaponParam != null ) {
				damage	= MasterData.I.GetWeaponParam( (WEAPON_TYPE)i ).Damage;
			}
			damage	= (int)(damage*value01);
			m_AllWeaponDamages[i]	= damage;

		}
		m_AllWeaponValue02	= new float[ System.Enum.GetValues(typeof( WEAPON_TYPE ) ).Length ];
		for( int i = 1; i < m_AllWeaponValue02.Length; i++ )
		{
			int		lv	= GameArchive.I.GetUpgradeLv(
				UPGRADE.Weapon, (WEAPON_TYPE)i, 2, UPGRADE_SHIP.None, UPGRADE_BOMB.None );
			float	value02	= UpgradeMaster.I.GetValue( lv,
				UPGRADE.Weapon, (WEAPON_TYPE)i, 2, UPGRADE_SHIP.None, UPGRADE_BOMB.None );
			m_AllWeaponValue02[i]	= value02;
		}


		if( appearCount > 0 )
		{
			// Spreads a third of whatever is left below 100 evenly over the unlocked weapons. For
			// example, 3 unlocked weapons totalling 40 give def = 60/3/3 ≈ 6.67 added to each. If
			// def is 1 or less, including when the total exceeds 100, nothing is added.
			float	def	= (100-appearTotal)	/appearCount	/3;
			if( def > 1 )
			{
				for( int i = 1; i < m_AllWeaponAppearanceRate.Length; i++ )
				{
					if( m_AllWeaponAppearanceRate[i] > 0 ) {
						m_AllWeaponAppearanceRate[i]	+= def;
					}
				}
			}
		}


		// Ship upgrade values are cast to int, so any fraction is dropped.
		int	remain	= GameArchive.I.GetUpgradeLv( UPGRADE.Ship, WEAPON_TYPE.None, 0, UPGRADE_SHIP.Remain );
		m_PlayerRemain	= (int)UpgradeMaster.I.GetValue( remain,
			UPGRADE.Ship, WEAPON_TYPE.None, 0, UPGRADE_SHIP.Remain );
		int	size	= GameArchive.I.GetUpgradeLv( UPGRADE.Ship, WEAPON_TYPE.None, 0, UPGRADE_SHIP.Size );
		m_MaxEquipWeapon	= (int)UpgradeMaster.I.GetValue( size,
			UPGRADE.Ship, WEAPON_TYPE.None, 0, UPGRADE_SHIP.Size );
		int	scaner	= GameArchive.I.GetUpgradeLv( UPGRADE.Ship, WEAPON_TYPE.None, 0, UPGRADE_SHIP.WeaponScaner );
		m_RateFindWeapon	= (int)UpgradeMaster.I.GetValue( scaner,
			UPGRADE.Ship, WEAPON_TYPE.None, 0, UPGRADE_SHIP.WeaponScaner );

		int		bombCount	= GameArchive.I.GetUpgradeLv( UPGRADE.Bomb, WEAPON_TYPE.None, 0, UPGRADE_SHIP.None, UPGRADE_BOMB.Num );
		m_BombNum	= (int)UpgradeMaster.I.GetValue( bombCount, UPGRADE.Bomb, WEAPON_TYPE.None, 0,
			UPGRADE_SHIP.None, UPGRADE_BOMB.Num );
		int		bombRange	= GameArchive.I.GetUpgradeLv( UPGRADE.Bomb, WEAPON_TYPE.None, 0, UPGRADE_SHIP.None, UPGRADE_BOMB.Range );
		float	range	= UpgradeMaster.I.GetValue( bombRange, UPGRADE.Bomb, WEAPON_TYPE.None, 0, UPGRADE_SHIP.None, UPGRADE_BOMB.Range );
		// Bomb upgrades act as multipliers on the default range and duration.
		m_BombRange	= CommonDefine.BOMB_DEFAULT_RANGE *range;
		int		bombTime	= GameArchive.I.GetUpgradeLv( UPGRADE.Bomb, WEAPON_TYPE.None, 0, UPGRADE_SHIP.None, UPGRADE_BOMB.Time );
		float	time	= UpgradeMaster.I.GetValue( bombTime, UPGRADE.Bomb, WEAPON_TYPE.None, 0, UPGRADE_SHIP.None, UPGRADE_BOMB.Time );
		m_BombTime	= CommonDefine.BOMB_DEFAULT_TIME *time;

		int	droneType	= GameArchive.I.GetUpgradeLv( UPGRADE.Drone, WEAPON_TYPE.None, 0 );
		m_DroneTypeNo	= (int)UpgradeMaster.I.GetValue( droneType, UPGRADE.Drone, WEAPON_TYPE.None, 0 );
		int	droneEffect	= GameArchive.I.GetUpgradeLv( UPGRADE.Drone, WEAPON_TYPE.None, 1 );
		m_DroneEffect	= UpgradeMaster.I.GetValue( droneEffect, UPGRADE.Drone, WEAPON_TYPE.None, 1 );
		int	droneNum	= GameArchive.I.GetUpgradeLv( UPGRADE.Drone, WEAPON_TYPE.None, 2 );
		m_DroneNum	= (int)UpgradeMaster.I.GetValue( droneNum, UPGRADE.Drone, WEAPON_TYPE.None, 2 );

		// Allocated only after m_MaxSlot is set to 11 above.
		m_HaveWeapon	= new int[m_MaxSlot,m_MaxSlot];
		m_WeaponSetterArray	= new WeaponSetter[m_MaxSlot,m_MaxSlot];


		// Builds m_PoolNum inactive clones per bullet type and caches their transforms for
		// ShotBullet.
		for( int i = 1; i < m_BulletDataArray.Length; i++ )
		{

			//	弾の生成
			m_BulletDataArray[i].m_BulletPool	= new GameObject[ m_BulletDataArray[i].m_PoolNum ];
			m_BulletDataArray[i].m_BulletTransform	= new Transform[ m_BulletDataArray[i].m_PoolNum ];
			int			Length	= m_BulletDataArray[i].m_PoolNum;
			for( int j = 0; j < Length; j++ )
			{
				GameObject	clone	= Instantiate( m_BulletDataArray[i].m_Prefab, m_BulletParent, false );
				clone.SetActive( false );
				m_BulletDataArray[i].m_BulletPool[j]	= clone;
				m_BulletDataArray[i].m_BulletTransform[j]	= clone.transform;
			}
		}

		for( int i = 0; i < m_MoneyPoolTransf.Length; i++ )
		{
			GameObject	clone	= Instantiate( m_MoneyPrefab, m_MoneyParent );
			m_MoneyPoolTransf[i]	= clone.transform;
			m_MoneyPoolSpriteR[i]	= clone.GetComponent< SpriteRenderer >();
			clone.SetActive( false );
		}


		// Marks the centre cell, (5,5) with 11 slots, as the core. SetWeaponSetter then opens its
		// four neighbours, and SetWeaponNum subtracts this cell from the count.
		m_HaveWeapon[ (m_MaxSlot/2), (m_MaxSlot/2) ]	= 1;


		// Applied after the upgrade values, so AddNumBomb and AddShipRemain add to them,
		// SuperDrone multiplies the upgraded drone effect and OverDrive overwrites the move rate.
		switch( GameArchive.I.CurrentSupport ) {
		case	RANDOM_SUPPORT.None:
		default:
			break;
		case	RANDOM_SUPPORT.AddRateCash:
			m_AddRateDropCash	= 1.5f;
			break;
		case	RANDOM_SUPPORT.AddWeaponPower:
			m_AttackDamageRate	= 1.25f;
			break;
		case	RANDOM_SUPPORT.AddNumWeapon:
			m_AddRateFindWeapon	= 20;
			break;
		case	RANDOM_SUPPORT.AddNumBomb:
			m_BombNum	+= 1;
			break;
		case	RANDOM_SUPPORT.AddShipRemain:
			m_PlayerRemain	+= 1;
			break;
		case	RANDOM_SUPPORT.LongShield:
			m_AddTimetoShield	= 2f;
			break;
		case	RANDOM_SUPPORT.Penetrate:
			m_SinglePenetrate	= true;
			break;
		case	RANDOM_SUPPORT.SameWeapon:
			m_FindSameWeapon	= true;
			break;
		case	RANDOM_SUPPORT.OverDrive:
			m_MoveSpeedRate	= 1.15f;
			break;
		case	RANDOM_SUPPORT.SuperDrone:
			m_DroneEffect	*= 1.5f;
			break;
		}
		MainBinder.I.m_PlayerHp.text	= m_PlayerRemain.ToString();
		UpdateBombText();
		SetSupportText( CommonDefine.GetRandomSupportLog() );
		// Resets the stored support to None after applying it, so each support applies to one run.
		GameArchive.I.SetRandomSupport( (int)RANDOM_SUPPORT.None );


		// Runs after the core is placed and before the ship layout, so the first slot markers
		// surround the core.
		SetWeaponSetter();
		SetWeaponNum();



		if( GameArchive.I.CurrentShipType != SHIP_TYPE.None )
		{
			// Attaches the prebuilt weapon layout of the current ship type.
			SetShipType( CommonDefine.GetWeaponArray( GameArchive.I.CurrentShipType ) );
		}
		// Each run uses one rental charge. At zero or below, the ship type is cleared, and the
		// change is saved at once.
		LocalDataMgr.I.m_GameData.m_RentalShipRemain--;
		if( LocalDataMgr.I.m_GameData.m_RentalShipRemain <= 0 ) {
			GameArchive.I.SetShipType( SHIP_TYPE.None );
		}
		LocalDataMgr.I.m_GameData.m_CurrentRentalShipNo	= null;
		LocalDataMgr.I.Save( LOCAL_DATA.GameData );


		// Voyage hides the walls, stage score and time bar, parents the stage bounds to the player
		// at triple scale and halves the cash drop chance.
		if( GameArchive.I.IsModeVoyage )
		{
			MainBinder.I.m_WallObj.gameObject.SetActive( false );
			MainBinder.I.m_BackGroundEffect.gameObject.SetActive( false );
			MainBinder.I.m_VoyageStarEffect.SetActive( true );
			MainBinder.I.m_StageMinMaxTransf.SetParent( PlayerControler.I.GetPlayerTransf );
			MainBinder.I.m_StageMinMaxTransf.localScale	= Vector3.one*3;
			MainBinder.I.m_StageScoreObj.SetActive( false );
			MainBinder.I.m_TimeBarObj.SetActive( false );
			MainBinder.I.m_VoyageSensorTransf.gameObject.SetActive( true );
			m_RateDropCash	*= 0.5f;
		}
		else	if( GameArchive.I.CurrentMode == MODE.TowardsTerra )
		{
			m_TowardsTimer	= 0;
			MainBinder.I.m_WallObj.gameObject.SetActive( false );
			MainBinder.I.m_BackGroundEffect.gameObject.SetActive( false );
			MainBinder.I.m_VoyageStarEffect.SetActive( true );
			MainBinder.I.m_StageMinMaxTransf.SetParent( PlayerControler.I.GetPlayerTransf );
			MainBinder.I.m_StageMinMaxTransf.localScale	= Vector3.one;
			MainBinder.I.m_VoyageSensorTransf.gameObject.SetActive( false );
			m_RateDropCash	*= 0.5f;
			m_StageTimerText.gameObject.SetActive( true );
			MainBinder.I.m_StageScoreObj.SetActive( false );
			m_StageTimerText.text	= "0.00";

			// Spaces the bonus thresholds evenly below the goal distance. With a goal of 1000 and
			// 4 bonuses, the interval is 200 and the thresholds are 200, 400, 600 and 800.
			m_SpawnTerraCash	= new bool[ CommonDefine.SPAWN_TERRA_BONUS_CASH_NUM ];
			m_SpawnTerraCashDistance	= new float[ CommonDefine.SPAWN_TERRA_BONUS_CASH_NUM ];
			float	totalDis	= CommonDefine.GOAL_DISTANCE_TERRA;
			float	interval	= totalDis /(CommonDefine.SPAWN_TERRA_BONUS_CASH_NUM+1);
			for( int i = 0; i < m_SpawnTerraCashDistance.Length; i++ )
			{
				m_SpawnTerraCashDistance[i]	= interval*(i+1);
				m_SpawnTerraCash[i]	= false;
			}
		}
		else 
		{
			MainBinder.I.m_MainStarEffect.SetActive( true );
		}


		// Creates one button per drone from the drone-count upgrade.
		SetDroneButton( m_DroneNum );

		// Forces a collection after the heavy pool allocation, before play starts.
		System.GC.Collect();
	}


	private	void	SetSupportText( string _log )
	{
		m_SupportText.text	= ("+"+_log);
	}


	public	void	AddLifeForNewPilot()
	{
		// The bonus applies only while NewSurvivePlanet is below 3, but the life text is refreshed
		// either way.
		if( LocalDataMgr.I.m_RankingData.NewSurvivePlanet < 3 ) {
			if( GameArchive.I.RegionIsJapan() ) {
				UiMainPlayerLog.I.SetLog( "新人パイロットボーナス！\n残機 +2！", 3 );
			} else {
				UiMainPlayerLog.I.SetLog( "New Pilot Bonus!\nLife +2 !", 3 );
			}
			m_PlayerRemain	+=2;
		}
		MainBinder.I.m_PlayerHp.text	= m_PlayerRemain.ToString();
	}


	private	void	SetDroneButton( int _num )
	{
		System.Collections.Generic.List< int >	droneTypes	= CommonDefine.GetDroneTypeArray( m_DroneTypeNo );
		// In TowardsTerra the draw repeats until it picks something other than this type. Other
		// modes take the first draw.
		int	worldType	= 5;
		for( int i=0; i<_num; i++ )
		{
			int	selected	= 0;
			while( true ) {
				selected	= droneTypes[ UnityEngine.Random.Range(0, droneTypes.Count) ];
				if( !GameArchive.I.IsModeTowardsTerra ) {	break;	}
				if( selected != worldType ) {	break;	}
			}
			GameObject	clone	= Instantiate( m_DroneButtonPrefab, m_DroneButtonParent, false );
			DroneButton	button	= clone.GetComponent< DroneButton >();
			// A prefab without a DroneButton is destroyed instead of being shown.
			if( button ) {
				button.SetDroneButton( (DRONE_TYPE)selected );
			}
			else {
				Destroy( clone.gameObject );
			}
		}
	}





	/// <summary>
	/// 機体プロトタイプの設定
	/// </summary>
	private	void	SetShipType( int[,] _array )
	{
		// Treats _array as square and centres it on the slot grid. For a 5 by 5 array and 11 slots
		// the offset is 5 - 2 = 3, so array cell [0,1] lands at x 4, y 3, and the array centre
		// maps onto the core.
		int	centerIndex	= ((_array.GetLength(0))/2);
		int	iM	= _array.GetLength(0);
		int	iN	= _array.GetLength(1);

		for( int i = 0; i < iM; i++ )
		for( int j = 0; j < iN; j++ )
		{
			// The array centre is skipped because the core already holds that cell.
			if( i == centerIndex && j == centerIndex ) {
				continue;
			}
			if( _array[i,j] == 0 ) {
				continue;
			}
			int	zura			= (m_MaxSlot/2) -((_array.GetLength(0))/2);
			int	weaponIndexX	= j +zura;
			int	weaponIndexY	= i +zura;
			GameObject	weapon	= StageMgr.I.GetWeaponPrefab( (WEAPON_TYPE)_array[i,j] );
			if( weapon ) {
				GameObject	clone	= Instantiate( weapon, m_WeaponParent, false );
				WeaponData	weaponData	= clone.GetComponent< WeaponData>();
				if( weaponData ) {
					weaponData.SetWeapon( weaponIndexX, weaponIndexY );
				}
				else {
					Destroy( clone.gameObject );
				}

				// Goes through the normal attach path, so the layout weapons get grid entries,
				// buffs, list membership and sounds like picked-up ones.
				RcvSetWeapon( weaponData, weaponIndexX, weaponIndexY );
			}
		}
	}



	/// <summary>
	/// 音楽をランダムで再生する
	/// </summary>
	public	void	PlayRandomMusic()
	{
		// Voyage always plays its fixed track. TowardsTerra shows the two-part distress log and
		// then falls through to the random pick below.
		if( GameArchive.I.IsModeVoyage ) {
			SoundMgr.I.PlayBgm( BgmType.Voyage );
			return;
		}
		else	if( GameArchive.I.IsModeTowardsTerra ) {
			SoundMgr.I.PlaySe( SeType.AlarmDanger );
			if( GameArchive.I.RegionIsJapan() )
			{
				UiMainPlayerLog.I.SetLog( "マザープラネット　ヨリ　救難信号！", 2 );
				DOVirtual.DelayedCall(2.5f,
					()=>{
						UiMainPlayerLog.I.SetLog( "全テノエース級パイロットハ\n信号ヲタドリ タダチニ帰還セヨ！", 5 );
					});
			}
			else {
				UiMainPlayerLog.I.SetLog( "A rescue signal than Mother Planet!", 2 );
				DOVirtual.DelayedCall(2.5f,
					()=>{
						UiMainPlayerLog.I.SetLog( "To tell all Ace class pilot!\nFollow the signal immediately!", 5 );
					});
			}
		}

		{
			// While the skip count is positive the current track keeps playing and the call only
			// uses up one skip.
			if( m_BgmChangeSkipCount > 0 ) {
				m_BgmChangeSkipCount--;
				return;
			}



			List< int >	bgms	= SoundDefine.GetSelectedBgms();
			List<int> candidates	= new List<int>();
			int iRange	= bgms.Count;
			// Leaves out the track already playing. If that was the only selected track, it is
			// kept.
			for( int i = 0; i < iRange; i++ )
			{
				if( m_CurrentMusicNo != bgms[i] )
				{
					candidates.Add( bgms[i] );
				}
			}
			if( candidates.Count == 0 ) {
				candidates.Add( m_CurrentMusicNo );
			}
			int	randomNum	= candidates[ Random.Range(0, candidates.Count) ];
			m_CurrentMusicNo	= randomNum;
			SoundMgr.I.PlayBgm( (BgmType)randomNum );


			// Long clips earn skips. A 130 s clip gives (130 - 10)/30 = 4, so the next 4 calls
			// keep it, and the result is clamped to 0 through 10.
			m_BgmChangeSkipCount	= Mathf.Clamp( ((int)SoundMgr.I.CurrentBgmSource.clip.length -10)/30, 0, 10 );

			// The background effect reacts one second after the track change.
			DOVirtual.DelayedCall( 1.0f, ()=>{
				MainBinder.I.m_BackGroundEffect.RcvChangeMusic();
			});
		}


	}











	//	装備部位の再設定
	public	void	SetWeaponSetter()
	{
		//	有効なスロット配列を取得
		bool[,]	empties	= new bool[ m_MaxSlot, m_MaxSlot ];
		// A cell is open when it is empty and shares an edge with an occupied cell. Occupied cells
		// and isolated empty cells stay false.
		for( int i = 0; i < m_MaxSlot; i++ )
		for( int j = 0; j < m_MaxSlot; j++ )
		{
			if( m_HaveWeapon[i,j] != 0 ) {
				empties[i,j]	= false;
			}
			else	if( i		> 0 && m_HaveWeapon[i-1,j]	!= 0 ) {
				empties[i,j]	= true;
			}
			else	if( i	< m_MaxSlot-1 && m_HaveWeapon[i+1,j]	!= 0 ) {
				empties[i,j]	= true;
			}
			else	if( j		> 0 && m_HaveWeapon[i,j-1]	!= 0 ) {
				empties[i,j]	= true;
			}
			else	if( j	< m_MaxSlot-1 && m_HaveWeapon[i,j+1]	!= 0 ) {
				empties[i,j]	= true;
			}
		}


		// Creates a marker the first time a cell opens, placed relative to the grid centre (row 0
		// gets local y -5). After that, markers are only enabled or disabled through their
		// colliders.
		for( int i = 0; i < m_MaxSlot; i++ )
		for( int j = 0; j < m_MaxSlot; j++ )
		{
			if( empties[i,j] )
			{
				if( m_WeaponSetterArray[i,j] == null )
				{
					Vector2	setPos	= Vector2.zero;
					setPos.y	= i -m_MaxSlot/2;
					setPos.x	= j -m_MaxSlot/2;
					GameObject	clone	= Instantiate( m_WeaponSetterPrefab, m_WeaponSetterParent, false );
					clone.transform.localPosition	= setPos;
					WeaponSetter	setter	= clone.GetComponent<WeaponSetter>();
					m_WeaponSetterArray[i,j]	= setter;
					setter.SetColl( true );
					setter.SetIndex( i, j );
				}
				else
				{
					m_WeaponSetterArray[i,j].SetColl( true );
				}
			}
			else
			{
				if( m_WeaponSetterArray[i,j] != null )
				{
					m_WeaponSetterArray[i,j].SetColl( false );
				}
			}
		}
	}


	/// <summary>
	/// 経過時間見ながら敵など出現させる
	/// </summary>
	public	void	UpdateTimer()
	{
		// Every timer here advances by SelnobexTime.GetWorldSpeed per call rather than by
		// Time.deltaTime.
		GameArchive.I.m_GamingTimer	+= SelnobexTime.GetWorldSpeed();
		int	Length	= m_EquipedWeaponDataList.Count;
		for( int i = 0; i < Length; i++ ) {
			// Counts down each weapon's invulnerability window set in CheckTriggerEnter.
			if( m_EquipedWeaponDataList[i].m_NoDamageRemain > 0 ) {
				m_EquipedWeaponDataList[i].m_NoDamageRemain	-= SelnobexTime.GetWorldSpeed();
			}
		}

		if( GameArchive.I.IsModeVoyage )
		{
		}
		else	if( GameArchive.I.IsModeTowardsTerra )
		{
			m_TowardsTimer	+= SelnobexTime.GetWorldSpeed();
			// Floors to two decimals for the text, so 12.3456 shows as 12.34.
			m_TempTowardsTimer	= Mathf.Floor( m_TowardsTimer*100 )/100;
			m_StageTimerText.text	= m_TempTowardsTimer.ToString();
			float	totalDis	= CommonDefine.GOAL_DISTANCE_TERRA;
			// Progress is the distance to Terra minus 40 as a fraction of the goal distance.
			// Reaching zero finishes the run only when no boss is alive.
			float	nowDis		= Vector2.Distance(
				MainBinder.I.m_TerraTranf.position, MainBinder.I.m_PlayerTransf.position) -40;
			float	progress	= Mathf.Clamp( nowDis/totalDis, 0, 1 );
			m_TimerBarImage.fillAmount	= progress;
			if( nowDis <= 0 && !m_BossIsAlive )
			{
				MainFlow.I.ChangeState( MainFlow.State.Result );
			}
			else
			{
				int	cashNum	= CommonDefine.SPAWN_TERRA_BONUS_CASH_NUM;
				// Scans from the farthest threshold down and stops at the first one not yet paid,
				// so the bonuses fire in order, at most one per call.
				for( int i = cashNum-1; i >= 0; i-- ) 
				{
					if( !m_SpawnTerraCash[i] ) {
						if( nowDis < m_SpawnTerraCashDistance[i] ) {
							m_SpawnTerraCash[i]	= true;
							SpawnBonusCashTerra();
							// The last threshold, nearest Terra, also starts the boss fight: it
							// stops the asteroid and special spawns and places the bosses halfway
							// between the player and Terra.
							if( i == 0 ) {
								m_BossParams.Clear();
								m_BossIsAlive	= true;
								SoundMgr.I.PlayBgm( BgmType.Music09, 1, true, 2 );
								if( GameArchive.I.RegionIsJapan() ) {
									UiMainPlayerLog.I.SetLog( "キミダケナノカ？\nデカイノヲ ヤッテクレ！！", 3 );
								} else {
									UiMainPlayerLog.I.SetLog( "Are you alone?!\nShot Down Huge Battle Ship!!", 3 );
								}
								StopCoroutine( StageMgr.I.m_SpawnAsteroidCorutine );
								StopCoroutine( StageMgr.I.m_TerraSpEnemySpawn );
								Vector2 center	= Vector2.Lerp( MainBinder.I.m_PlayerTransf.position
									, MainBinder.I.m_TerraTranf.position, 0.5f );
								// A Short distance spawns one BossCircle. Any other distance
								// spawns a BossCircle and a BossSquare.
								if( GameArchive.I.CurrentTerraDistance == TERRA_DISTANCE.Short )
								{
									EnemyNo	enemyNo	= EnemyNo.BossCircle;
									GameObject	enemy	= EnemyMgr.I.InstanceEnemy( enemyNo, center );
									EnemyCommonParam	bossParam	= enemy.GetComponent< EnemyCommonParam >();
									m_BossParams.Add( bossParam );
								}
								else
								{
									for( int j = 0; j < 2; j++ )
									{
										EnemyNo	enemyNo	= EnemyNo.BossCircle;
										if( j != 0 ) {
											enemyNo	= EnemyNo.BossSquare;
										}
										GameObject	enemy	= EnemyMgr.I.InstanceEnemy( enemyNo, center );
										EnemyCommonParam	bossParam	= enemy.GetComponent< EnemyCommonParam >();
										m_BossParams.Add( bossParam );
									}
								}
							}
						}
						break;
					}
				}
			}
		}
		else
		{
			// While a boss lives, the stage timer is frozen but spawn checks still run on every
			// call.
			if( m_BossIsAlive ) {
				StageMgr.I.CheckSpawnEnemy();
				return;
			}

			if( m_StageTimer > 0 ) {
				m_StageTimer	-= SelnobexTime.GetWorldSpeed();
				// When the timer crosses zero the stage number rises and the drop chance shrinks
				// by 10% within 15 to 50, so 40 becomes 36. Then the flow moves to ChangingStage.
				if( m_StageTimer < 0 ) {
					m_StageTimer	= 0;
					m_CurrentStageNo++;
					
					//	次ステージ
					m_RateDropCash	*= 0.9f;
					m_RateDropCash	= Mathf.Clamp(m_RateDropCash, 15, 50);
					MainFlow.I.ChangeState( MainFlow.State.ChangingStage );
					return;
				}
			}
			//	一秒刻みでチェック
			if( PreTime != (int)m_StageTimer ) {
				StageMgr.I.CheckSpawnEnemy();
				PreTime	= (int)m_StageTimer;
			}

			// The bar shows the time left as a fraction of the stage's full timer.
			m_TimerBarImage.fillAmount	= m_StageTimer/StageMgr.I.GetCurrentStageData.Timer;
		}
	}





	//---------------------
	//->@ 最終ステージ接近ボーナス
	//---------------------
	private	void	SpawnBonusCashTerra()
	{
		SoundMgr.I.PlaySe( SeType.Rescue );
		UiMainPlayerLog.I.SetLog( "TERRA BONUS!", 3 );

		// Splits one bonus's share into 20 coins laid along the path toward Terra, 2 units apart.
		int	cash	= CommonDefine.TERRA_BONUS_CASH_SUM/CommonDefine.SPAWN_TERRA_BONUS_CASH_NUM/20;
		Vector2	playerPos	= MainBinder.I.m_PlayerTransf.position;
		Vector2	terraPos	= MainBinder.I.m_TerraTranf.position;
		Vector2	way	= (terraPos-playerPos).normalized *2;
		for( int i = 1; i <= 20; i++ )
		{
			Vector2		posCash	= (playerPos+(way*i));
			SpawnMoney( EnemyNo.None, posCash, cash );
		}
	}



	//	次ステージのタイマー設定
	public	void	SetStageTimer()
	{
		// A boss stage sets m_BossIsAlive, which freezes the countdown in UpdateTimer until
		// RcvKillEnemy clears it.
		if( StageMgr.I.GetCurrentStageData.IsBossStage ) {
			m_BossIsAlive	= true;
		}
		m_StageTimer	= StageMgr.I.GetCurrentStageData.Timer;
		m_TimerBarImage.fillAmount	= m_StageTimer/StageMgr.I.GetCurrentStageData.Timer;
	}




	//-------------------
	//->@ 武装設定後の影響
	//-------------------
	public	void	RcvSetWeapon( WeaponData _data, int _indexX, int _indexY )
	{
		// Plays a sound that depends on the weapon type, then places the weapon in the grid and
		// the parent.
		switch( _data.m_WeaponType )
		{
		default:
			SoundMgr.I.PlaySe( SeType.SetWeapon );
			break;
		case	WEAPON_TYPE.Engine:
			SoundMgr.I.PlaySe( SeType.SetWeaponPowerUp );
			break;
		case	WEAPON_TYPE.Laser:
		case	WEAPON_TYPE.Penetrate:
			SoundMgr.I.PlaySe( SeType.SetWeaponMech );
			break;
		}
		if( !_data.m_Transf ) {
			_data.m_Transf	= _data.transform;
		}
		_data.m_Transf.parent	= m_WeaponParent;
		Vector2	setPos;
		// Uses the slot marker's position when one exists at [y, x]. Otherwise it computes the
		// same centre-relative offset that SetWeaponSetter uses.
		if( m_WeaponSetterArray[_indexY, _indexX] )
		{
			_data.m_Transf.localPosition	= m_WeaponSetterArray[_indexY, _indexX].transform.localPosition;
		}
		else
		{
			setPos	= Vector2.zero;
			setPos.y	= _indexY -m_MaxSlot/2;
			setPos.x	= _indexX -m_MaxSlot/2;
			_data.m_Transf.localPosition	= setPos;
		}


		float	setAngle	= _data.m_Transf.localEulerAngles.z;
		// Snaps to the nearest quarter turn: 130° gives 175/90 = 1, which is 90°, and 350° gives
		// 4, which is 360°. Engines always face 0°.
		int	quarterTurns	= ((int)(setAngle + 45))/90;
		setAngle	= 90*quarterTurns;

		if( _data.m_WeaponType == WEAPON_TYPE.Engine )
		{
			setAngle	= 0;
		}



		_data.m_Transf.localRotation	= Quaternion.Euler( 0, 0, setAngle );
		// The grid is written before SetWeaponSetter and SetWeaponNum run, so both see the new
		// weapon.
		m_HaveWeapon[ _indexY, _indexX ]	= (int)_data.m_WeaponType;

		SetWeaponBuff( _data.m_WeaponType );

		m_EquipedWeaponDataList.Add( _data );

		SetWeaponSetter();
		SetWeaponNum();
	}

	/// <summary>
	/// Only Engine has a buff. Attach adds and break subtracts the same RATE_SPEED_PER_ENGINE ×
	/// value01 amount, so the two calls cancel exactly.
	/// </summary>
	private	void	SetWeaponBuff( WEAPON_TYPE _type, bool _isSet = true )
	{
		if( _isSet )
		{
			switch( _type )
			{
			case	WEAPON_TYPE.Engine:
				float	addEngine	= CommonDefine.RATE_SPEED_PER_ENGINE * m_AllWeaponValue01[ (int)_type ];
				m_MoveSpeedRate	+= addEngine;
				break;
			}
		}
		else
		{
			switch( _type )
			{
			case	WEAPON_TYPE.Engine:
				float	addEngine	= CommonDefine.RATE_SPEED_PER_ENGINE * m_AllWeaponValue01[ (int)_type ];
				m_MoveSpeedRate	-= addEngine;
				break;
			}
		}
	}


	//----------------
	//->@ 破壊された武装への処理制御
	//----------------
	public	void	RcvBreakWeapon( WeaponData _data )
	{
		// Processing starts only when this entry is the only one in the queue. Breaks reported
		// while the queue is being drained are simply picked up by that same pass.
		m_StockBreakWeapon.Add( _data );
		if( m_StockBreakWeapon.Count == 1 )
		{
			FuncBreakWeapon();
		}
	}
	//------------------
	//->@ 破壊された武装への処理 : FuncSelecter
	//------------------
	private	void	FuncBreakWeapon()
	{
		if( m_StockBreakWeapon.Count <= 0 ) {
			return;
		}
		if( m_StockBreakWeapon[0] != null )
		{
			// Clears the cell, recomputes the open slots, removes the buff and recounts. A null
			// entry is just dropped from the queue.
			m_HaveWeapon[ m_StockBreakWeapon[0].m_SettingIndexY, m_StockBreakWeapon[0].m_SettingIndexX ] = 0;
			SetWeaponSetter();
			SetWeaponBuff( m_StockBreakWeapon[0].m_WeaponType, false );
			SetWeaponNum();
		}
		m_StockBreakWeapon.RemoveAt(0);
		if( m_StockBreakWeapon.Count > 0 ) {
			FuncBreakWeapon();
		}
	}


	public	void	SetWeaponNum()
	{
		m_EquipedWeaponNum	= 0;
		int		xnum	= m_HaveWeapon.GetLength(0);
		int		ynum	= m_HaveWeapon.GetLength(1);
		for( int i = 0; i < xnum; i++ )
		for( int j = 0; j < ynum; j++ )
		{
			if( m_HaveWeapon[i,j] == 0 ) {
				continue;
			}
			m_EquipedWeaponNum++;
		}
		// Subtracts the core cell, so the core plus 3 weapons counts as 3.
		m_EquipedWeaponNum--;

		MainBinder.I.m_WeaponStats.UpdateSetStats();
	}


	//	装備武装の数
	public	int		EquipedWeaponNum{	get{ return m_EquipedWeaponNum; } }
	public	int		EquipWeaponMax{		get{ return m_MaxEquipWeapon;} }
	public	bool	CanEquip{
		// The ship can take another weapon only while the count is below the slot limit from the
		// Size upgrade plus WeaponSlot items.
		get{	return EquipedWeaponNum < EquipWeaponMax;	}
	}



	/// <summary>
	/// 自機からの弾を発射
	/// </summary>
	public	void	ShotBullet( PLAYER_BULLET _type, Vector2 _pos, Quaternion	_rotation )
	{
		BulletData	data	= m_BulletDataArray[ (int)_type ];

		// Cycles through the pool. Deactivating before moving and reactivating makes a reused
		// bullet go through Unity's disable and enable again, and the oldest bullet is taken even
		// if it is still flying.
		data.m_BulletPool[ data.m_Count ].SetActive( false );
		data.m_BulletTransform[ data.m_Count ].position	= _pos;
		data.m_BulletTransform[ data.m_Count ].rotation	= _rotation;
		data.m_BulletPool[ data.m_Count ].SetActive( true );
		data.m_Count++;
		if( data.m_Count >= data.m_PoolNum ) {
			data.m_Count	= 0;
		}
	}

	public	BulletData	GetBulletData( PLAYER_BULLET _type )
	{
		return m_BulletDataArray[ (int)_type ];
	}





	//---------------------
	//->@ 敵を倒した通知
	//---------------------
	void	KillPirate( Vector2 _pos )
	{
		// A pirate drops 20 coins scattered up to 10 units on each axis, each worth a twentieth of
		// VOYAGE_BOUNTY_REWARD.
		for( int i = 0; i < 20; i++ ) {
			Vector2	pos	= new Vector2(
				_pos.x +UnityEngine.Random.Range(-10f, 10f)
				,_pos.y +UnityEngine.Random.Range(-10f, 10f) );
			SpawnMoney( EnemyNo.None, pos, CommonDefine.VOYAGE_BOUNTY_REWARD/20 );
		}
	}


	public	void	RcvKillEnemy( EnemyNo _enemyNo, Vector2 _pos )
	{
		int		addScore	= CommonDefine.GetEnemyValue( _enemyNo );
		if( m_DebugScorex100 ) {
			addScore	*= 100;
		}
		addScore	= (int)(addScore*CommonDefine.WHOLE_SCORE_RATE);

		// Voyage and TowardsTerra add 25% and credit the main score directly. Other modes collect
		// into the stage score until StartUpdateScore.
		if( GameArchive.I.IsModeVoyage || GameArchive.I.IsModeTowardsTerra )
		{
			addScore	= (int)(addScore*1.25f);
			DirectAddMainScore( addScore );
		}
		else
		{
			m_StageScore	+= addScore;
			UpdateStageScore();
		}


		EffectMgr.I.PlayEffectEnemyDeath( _enemyNo, _pos );

		if( CommonDefine.IsBoss( _enemyNo ) )
		{
			LocalDataMgr.I.m_GameData.m_KillBossNum++;
			m_BossIsAlive	= false;
			if( m_BossParams != null ) {
				if( m_BossParams.Count > 0 )
				{
					for( int i = 0; i < m_BossParams.Count; i++ )
					{
						if( !m_BossParams[i] ) {
							m_BossIsAlive	= true;
							break;
						}
						else	if( m_BossParams[i].m_Hp > 0 )
						{
							m_BossIsAlive	= true;
							break;
						}
					}
				}
				else
				{
					m_BossIsAlive	= true;
				}
			}
			else
			{
				m_BossIsAlive	= true;
			}

			if( !m_BossIsAlive && GameArchive.I.IsModeTowardsTerra ) {
				if( GameArchive.I.RegionIsJapan() ) {
					UiMainPlayerLog.I.SetLog( "助カッタ！本当ニ アリガトウ！\nTERRAヘ帰還シテクレ", 4 );
				} else {
					UiMainPlayerLog.I.SetLog( "Was saved! Thankyou!!\nReturn to Terra Hero", 4 );
				}
			} else {
				UiMainPlayerLog.I.SetLog( "+"+addScore +" SCORE!", 3 );
			}
			DoMinSound( 2f );
			SoundMgr.I.PlaySe( SeType.EnemyDeathBoss );
		}
		else
		{
			if( _enemyNo == EnemyNo.Pirate ) {
				KillPirate( _pos );
			}
			else
			if( UnityEngine.Random.Range(0f, 100f) < m_RateDropCash *m_AddRateDropCash	*m_CashDroneRate ) {
				SpawnMoney( _enemyNo, _pos );
			}

			// While sound is ducked, effects play at 0.2 volume.
			if( !m_IsMinSound ) {
				SoundMgr.I.PlaySe( SeType.EnemyDeathCommon );
			}
			else {
				SoundMgr.I.PlaySe( SeType.EnemyDeathCommon, 0.2f );
			}
		}
	}


	//---------------
	//->@ 武装発射音再生
	//---------------
	public	void	PlayShotSound( WEAPON_TYPE _type )
	{
		SeType type	= SeType.None;
		switch( _type )
		{
		case	WEAPON_TYPE.SingleShot:
		default:
			type	= SeType.ShotSingle;
			break;
		case	WEAPON_TYPE.DubbleShot:
			type	= SeType.ShotDouble;
			break;
		case	WEAPON_TYPE.Penetrate:
			type	= SeType.ShotPenetrate;
			break;
		case	WEAPON_TYPE.Laser:
			type	= SeType.ShotLaser;
			break;
		case	WEAPON_TYPE.ShotGun:
			type	= SeType.ShotShotGun;
			break;
		case	WEAPON_TYPE.Way3:
			type	= SeType.ShotDouble;
			break;
		case	WEAPON_TYPE.Missile:
			type	= SeType.ShotMissile;
			break;
		case	WEAPON_TYPE.BouncyShot:
			type	= SeType.ShotBouncy;
			break;
		}
		if( !m_IsMinSound ) {
			SoundMgr.I.PlaySe( type );
		}
		else {
			SoundMgr.I.PlaySe( type, 0.2f );
		}
	}





	//--------------
	//->@ プレイヤーのボム処理
	//--------------
	public	void	RcvUseBomb()
	{
		// Refuses a bomb, with a no-action sound, while one is active, when none are left, while
		// invulnerable or outside the Gaming state.
		if( m_IsUsingBomb || m_BombNum <= 0
			|| m_IsNoDamage || !MainFlow.I.IsCurrentState(MainFlow.State.Gaming) )
		{
			SoundMgr.I.PlaySe( SeType.Button_NoAct );
			return;
		}
		m_IsUsingBomb	= true;
		// Makes the player invulnerable and shows the shield until PlayerBombEnd.
		m_IsNoDamage	= true;
		m_SieldTranf.gameObject.SetActive( true );
		m_BombNum--;
		UpdateBombText();

		DoMinSound( 1f );
		SoundMgr.I.PlaySe( SeType.UseBomb );

		m_BombTransf.position	= MainBinder.I.m_PlayerTransf.position;
		m_BombTransf.localScale	= Vector3.one*m_BombRange;
		m_PlayerBomb.gameObject.SetActive( true );
		m_PlayerBomb.SetBomb();
		m_PlayerBomb.RcvActivateBomb();
	}

	private	void	BombTimeScale()
	{
		// Slows time by dividing PLAYER_BOMB_TIMESCALE by the bombs left, then eases
		// Time.timeScale back to 1 over 3 s on unscaled time.
		SelnobexTime.SetTimeScale( CommonDefine.PLAYER_BOMB_TIMESCALE /m_BombNum );
		DOTween.To( ()=>Time.timeScale, (float num)=> Time.timeScale = num, 1, 3 )
			.SetEase( Ease.OutCirc ).SetUpdate( true );
	}

	public	void	PlayerBombEnd()
	{
		m_SieldTranf.gameObject.SetActive( false );
		m_IsUsingBomb		= false;
		// Ends the invulnerability, shield and ducked sound that the bomb started.
		m_IsMinSound		= false;
		m_IsNoDamage		= false;
		m_BombTransf.gameObject.SetActive( false );
	}


	//---------------
	//-> SE出力を一時的に落とす
	//---------------
	public	void	DoMinSound( float _time )
	{
		// A call made while sound is already ducked is ignored, so the first call's duration
		// decides when volume returns. The restore runs on unscaled time.
		if( m_IsMinSound ) {
			return;
		}
		SoundMgr.I.FadeVolOffBgmAndEnv( 0.2f, 0.1f );
		m_IsMinSound	= true;
		DOVirtual.DelayedCall( _time, ()=>
			{
				SoundMgr.I.FadeRePlayBgmAndEnv(1);
				m_IsMinSound	= false;
			}).SetUpdate(true);
	}


	//------------------
	//-> お金の発生と処理制御
	//------------------
	public	void	SpawnMoney( EnemyNo _enemyNo, Vector2 _pos, int _val = 0 )
	{
		int	val	= 0;
		// A positive _val is used as is. Otherwise the value is a tenth of the enemy value, so 200
		// gives 20. The value sets the coin's scale (20 gives 2) and nothing else here.
		if( _val > 0 ) {
			val	= _val;
		} else {
			val	= CommonDefine.GetEnemyValue( _enemyNo ) /10;
		}
		float	setScale	= ((float)val)/10;

		float	angle	= UnityEngine.Random.Range( 0, 90 );
		m_MoneyPoolTransf[ m_MoneyCount ].position	= _pos;
		m_MoneyPoolTransf[ m_MoneyCount ].localRotation	= Quaternion.Euler( 0,0,angle );
		m_MoneyPoolTransf[ m_MoneyCount ].localScale	= Vector3.one*setScale;
		m_MoneyPoolTransf[ m_MoneyCount ].gameObject.SetActive( true );
		m_MoneyCount++;
		// Wraps the ring index at the pool size of 100.
		if( m_MoneyCount >= m_MoneyPoolTransf.Length ) {
			m_MoneyCount	= 0;
		}
	}

	//--------------------
	//-> 出現しているお金をすべて消す
	//--------------------
	public	void	DeleteMoney()
	{
		int	Length	= m_MoneyPoolTransf.Length;
		for( int i = 0; i < Length; i++ )
		{
			if( m_MoneyPoolTransf[i].gameObject.activeSelf ) {
				m_MoneyPoolTransf[i].gameObject.SetActive( false );
			}
		}
	}




	//--------------------
	//->@ スコア・お金の更新処理
	//--------------------
	public	void	GetMoney( int _value )
	{
		if( !m_IsMinSound ) {
			SoundMgr.I.PlaySe( SeType.GetCash );
		} else {
			SoundMgr.I.PlaySe( SeType.GetCash, 0.2f );
		}

		if( m_DebugMoneyx100 ) {
			_value	*= 100;
		}

		// Difficulty scales cash after the debug multiplier: 100 becomes 70 on SpaceTrucker and
		// 120 on GaracticAce, truncated.
		switch( GameArchive.I.CurrentDifficulty ) {
		case	DIFFICULTY.SpaceTrucker:
			_value	= (int)(_value*0.7f);
			break;
		case	DIFFICULTY.GaracticAce:
			_value	= (int)(_value*1.2f);
			break;
		}

		m_Cash	+= _value;
		UpdateMoney();
	}

	private	void	UpdateStageScore()
	{
		m_StageScoreText.text	= m_StageScore.ToString();
	}
	public	void	DirectAddMainScore( int _value )
	{
		m_Score	+= _value;
		m_ScoreText.text	= m_Score.ToString();
	}
	public	void	StartUpdateScore()
	{
		//	初回はスコア加算しない
		if( m_CurrentStageNo <= 1 ) {
			return;
		}
		TempStageScore	= m_StageScore;
		// Adds the stage score times the stage rate: 5000 at rate 1.2 adds 6000. The displayed
		// stage score starts from the old value and tweens down to 0.
		m_Score	+= (int)(m_StageScore*m_StageRate);
		m_StageScore	= 0;
		int	val	= -1;
		// A random sign that picks which way the score banner swings.
		if( UnityEngine.Random.Range(0, 2) == 1 ) {
			val	= 1;
		}

		// Main mode only: the banner grows from 0 while turning by -60 × sign over 2 s, then fades
		// and scales up to 10 before it hides.
		if( GameArchive.I.CurrentMode == MODE.Main )
		{
			m_DirectScoreText.transform.localScale	= new Vector3( 0,0,1 );
			m_DirectScoreCanvasG.alpha	= 1;
			m_DirectScoreTransf.gameObject.SetActive( true );
			m_DirectScoreTransf.rotation	= Quaternion.Euler( 0,0, 50*val );
			m_DirectScoreText.transform.DOScale( 1, 2 ).SetEase( Ease.OutQuad ).SetUpdate( true );
			m_DirectScoreTransf
				.DOBlendableLocalRotateBy( new Vector3( 0,0,-60*val),2, RotateMode.Fast ).SetEase( Ease.OutSine )
					.SetUpdate( true )
				.OnComplete( ()=>
					{
						m_DirectScoreCanvasG.DOFade( 0, 0.5f ).SetEase( Ease.InSine ).SetUpdate( true );
						m_DirectScoreText.transform.DOScale( 10, 0.5f ).SetUpdate( true )
							.OnComplete( ()=>
							{
								m_DirectScoreTransf.gameObject.SetActive( false );
							});
					});
		}
		// Both tweens run on unscaled time and write through the properties, so the text updates
		// every step.
		DOTween.To( ()=> m_TempScore, (int num)=>{ TempScore = num; }, m_Score, 1.5f ).SetEase( Ease.InOutQuad ).SetUpdate( true );
		DOTween.To( ()=> m_TempStageScore, (int num)=>{ TempStageScore = num; }, m_StageScore, 1.5f ).SetEase( Ease.InOutQuad ).SetUpdate( true )
			.OnComplete( ()=> {} );
	}



	public	void	UpdateStageRate()
	{
		// The rate grows with the stage only on these two difficulties: stage 3 gives 1.2 on
		// StarFighter and 1.3 on GaracticAce. Other difficulties keep the current rate.
		switch( GameArchive.I.CurrentDifficulty ) {
		case	DIFFICULTY.StarFighter:
			m_StageRate	= 1 +0.1f*m_CurrentStageNo -0.1f;
			break;
		case	DIFFICULTY.GaracticAce:
			m_StageRate	= 1 +0.15f*m_CurrentStageNo -0.15f;
			break;
		}
		m_StageRateText.text	= m_StageRate.ToString("G7");
	}

	private	void	UpdateMoney()
	{
		m_CashText.text	= m_Cash.ToString();
	}

	private	void	UpdateBombText()
	{
		m_BombNumText.text	= m_BombNum.ToString();
	}






	/// <summary>
	/// When true, enemy contact never costs the player a life. Weapons can still be hit.
	/// </summary>
	public	bool	m_PlayerMuteki;

	/// <summary>
	/// 敵とのコリジョンチェック（被ダメ）
	/// </summary>
	/// <param name="_enemyParam">Enemy parameter.</param>
	public	void	CheckTriggerEnter( EnemyCommonParam _enemyParam )
	{
		// Edge distance is centre distance minus the enemy radius m_Hankei, so a negative value
		// means overlap. Centres 3 apart with radius 4 give -1.
		float	distance	= Vector2.Distance(
			PlayerControler.I.GetPlayerTransf.position,	_enemyParam.m_ThisTransf.position	) -_enemyParam.m_Hankei;

		//---- プレイヤーに当たり判定がある場合
		if( !m_PlayerMuteki )
		{
			if( distance < 0 ) {
				RcvPlayerMiss();
			}
		}

		if( distance > m_DistanceMaxEnemyAndWeapon ) {
			return;
		}
		//--- ダメージMuteki設定なら
		if( I.m_NoWeaponDamage ) {
			return;
		}


		if( m_NoWeaponDamage ) {
			return;
		}



		int	itemLength	= m_EquipedWeaponDataList.Count;
		for( int i = 0; i < itemLength; i++ )
		{
			// All weapons are skipped while the player is invulnerable.
			if( m_IsNoDamage ) {
				continue;
			}
			if( m_EquipedWeaponDataList[i].m_Hp <= 0 ) {
				continue;
			}
			if( m_EquipedWeaponDataList[i].m_NoDamageRemain > 0 ) {
				continue;
			}
			distance	= Vector2.Distance( m_EquipedWeaponDataList[i].m_Transf.position,
				_enemyParam.m_ThisTransf.position )-_enemyParam.m_Hankei;
			if( distance < 0 ) {
				// A hit makes that weapon invulnerable for TIME_NODAMAGE_WEAPON and costs 1 hp.
				// Armor also sends damage back to the enemy through its child PlayerAttackColl.
				m_EquipedWeaponDataList[i].m_NoDamageRemain	= CommonDefine.TIME_NODAMAGE_WEAPON;
				SoundMgr.I.PlaySe( SeType.WeaponDamage );
				m_EquipedWeaponDataList[i].m_Hp -= 1;
				EffectMgr.I.PlayEffect( MAIN_EFFECT.HitDamageWeapon, m_EquipedWeaponDataList[i].m_Transf.position );
				if( m_EquipedWeaponDataList[i].m_WeaponType == WEAPON_TYPE.Armor )
				{
					PlayerAttackColl	attackColl	= m_EquipedWeaponDataList[i].GetComponentInChildren< PlayerAttackColl >();
					if( attackColl ) {
						attackColl.SendDamage( _enemyParam );
					}
				}

				// A broken weapon is queued for grid cleanup before its object is destroyed. A
				// surviving weapon fades by the share of hp left, so 2 of 4 gives alpha 0.5.
				if( m_EquipedWeaponDataList[i].m_Hp <= 0 )
				{
					I.RcvBreakWeapon( m_EquipedWeaponDataList[i] );
					Destroy( m_EquipedWeaponDataList[i].gameObject );
				}
				else
				{
					float	rate	= 1;
					if( m_EquipedWeaponDataList[i].m_WeaponType == WEAPON_TYPE.Armor ) {
						rate	= m_EquipedWeaponDataList[i].m_Hp /I.GetValue02( m_EquipedWeaponDataList[i].m_WeaponType );
					}
					else {
						rate	= (float)m_EquipedWeaponDataList[i].m_Hp /CommonDefine.WeaponsDurability;
					}
					m_EquipedWeaponDataList[i].m_SpriteR.color	= new Vector4(
						1,1,1,rate );
				}
			}
		}
	}








	public	void	RcvPlayerMiss()
	{
		// Misses during invulnerability are ignored. Otherwise the player loses a life and stays
		// invulnerable until EndNoDamage.
		if( m_IsNoDamage ) {	return;		}
		m_PlayerRemain--;
		m_IsNoDamage	= true;
		MainBinder.I.m_PlayerSpriteObj.SetActive( false );
		if( !m_IsMinSound ) {
			SoundMgr.I.FadeVolOffBgmAndEnv( 0.2f, 0.2f );
		}

		if( m_PlayerRemain < 0 )
		{
			EffectMgr.I.PlayEffect( MAIN_EFFECT.PlayerDeath
				, PlayerControler.I.GetPlayerTransf.position	);

			bool	showResurrect	= false;
			// A resurrection is offered once. Voyage and TowardsTerra need StageMgr.EnemyHpRate
			// above 1; other modes need stage 3 or later and the dock tutorial flag.
			if( GameArchive.I.IsModeVoyage || GameArchive.I.IsModeTowardsTerra ) {
				if( m_CanResurrection && StageMgr.I.EnemyHpRate > 1 ) {
					showResurrect	= true;
				}
			}
			else if( m_CanResurrection
				&& CurrentStageNo >= 3 && LocalDataMgr.I.m_TutorialData.m_TutoDock )
			{
				showResurrect	= true;
			}


			if( showResurrect ) {
				m_CanResurrection	= false;
				MainFlow.I.ChangeState( MainFlow.State.WcallResurrect );
			}
			else {
				MainFlow.I.ChangeState( MainFlow.State.Result );
			}
		}
		else
		{
			EffectMgr.I.PlayEffect( MAIN_EFFECT.PlayerMiss
				, PlayerControler.I.GetPlayerTransf.position	);
			MainBinder.I.m_PlayerHp.text	= m_PlayerRemain.ToString();
			// On a non-final miss, sound returns after 1.5 s and the ship respawns after 2.5 s,
			// with the Miss state in between.
			DOVirtual.DelayedCall( 1.5f, ()=>
				{
					SoundMgr.I.PlaySe( SeType.ComeBack );
					SoundMgr.I.FadeRePlayBgmAndEnv( 1.0f );
				});

			MainFlow.I.ChangeState( MainFlow.State.Miss );
			DOVirtual.DelayedCall( 2.5f, ()=>
				{
					ComeBackPlayer();
				});
		}
	}

	public	void	AfterWatchAdComeBack()
	{
		// Passes -1 to RestoreHp on every weapon under the weapon parent, adds a bomb and leaves
		// the player on the last life before respawning after 1 s.
		foreach( Transform child in m_WeaponParent )
		{
			WeaponData	weapon	= child.GetComponent< WeaponData >();
			if( weapon ) {
				weapon.RestoreHp( -1 );
			}
		}
		m_BombNum++;
		UpdateBombText();
		m_PlayerRemain	= 0;
		EffectMgr.I.PlayEffect( MAIN_EFFECT.ResurrectComeBack
			, PlayerControler.I.GetPlayerTransf.position );

		SoundMgr.I.PlaySe( SeType.ComeBack );
		MainFlow.I.ChangeState( MainFlow.State.Miss );
		SoundMgr.I.FadeRePlayBgmAndEnv( 1.0f );
		DOVirtual.DelayedCall( 1.0f, ()=>
			{
				ComeBackPlayer();
			});
	}
	//---------------------
	//->@ 各デバッグ適用：STAGE
	//---------------------
	public	void	RcvDebug( MainDebug _type )
	{
		// Each case changes one value: a life, or a debug flag read elsewhere in this class.
		switch( _type )
		{
		case	MainDebug.AddRemain:
			m_PlayerRemain	+= 1;
			MainBinder.I.m_PlayerHp.text	= m_PlayerRemain.ToString();
			break;
		case	MainDebug.ManyWeapon:
			m_DebugManyWeapon	= true;
			break;
		case	MainDebug.Score_x100:
			m_DebugScorex100	= true;
			break;
		case	MainDebug.Money_x100:
			m_DebugMoneyx100	= true;
			break;
		}
	}




	/// <summary>
	/// 自機の復活などの制御
	/// </summary>
	private	void	ComeBackPlayer()
	{
		// Respawns with the shield shown. Invulnerability lasts TIME_NO_DAMAGE plus the LongShield
		// bonus, counted on scaled time.
		m_SieldTranf.gameObject.SetActive( true );
		MainFlow.I.ChangeState( MainFlow.State.Gaming );
		MainBinder.I.m_PlayerSpriteObj.SetActive( true );
		if( m_PlayerRemain == 0 ) {
			SoundMgr.I.PlaySe( SeType.Alarm );
		}
		DOVirtual.DelayedCall( CommonDefine.TIME_NO_DAMAGE +m_AddTimetoShield, ()=>
			{
				EndNoDamage();
			}).SetUpdate(false);
	}

	private	void	EndNoDamage()
	{
		m_IsNoDamage	= false;
		m_SieldTranf.gameObject.SetActive( false );
	}



	public	void	ActivateStageItemEffect( Vector2 _pos )
	{
		// Draws a random index over all ITEM_EFFECT values, each equally likely.
		ITEM_EFFECT	effect	= (ITEM_EFFECT)UnityEngine.Random.Range(0, System.Enum.GetValues(typeof(ITEM_EFFECT)).Length);

		string		log	= string.Empty;
		switch( effect )
		{
		case	ITEM_EFFECT.AddBomb:
			m_BombNum++;
			UpdateBombText();
			log	= "+ BOMB!";
			break;
		case	ITEM_EFFECT.AddCash:
			// Adds 300 plus 50 to 300 in steps of 50, so 350 to 600 cash.
			int	addCash	= 300 +UnityEngine.Random.Range(1, 7)*50;
			m_Cash	+= addCash;
			UpdateMoney();
			log	= "+"+addCash +" CASH!";
			break;
		case	ITEM_EFFECT.AddScore:
			// Goes into the stage score: stage 3 adds 7000.
			int	addScore	= 4000 +1000*CurrentStageNo;
			m_StageScore	+= addScore;
			UpdateStageScore();

			log	= "+"+addScore +" SCORE!";
			break;
		case	ITEM_EFFECT.Repair:
			foreach( Transform weapon in m_WeaponParent )
			{
				WeaponData	data	= weapon.GetComponent< WeaponData >();
				if( data ) {
					data.RestoreHp(1);
				}
			}
			log	= "REPAIR!";
			break;
		case	ITEM_EFFECT.SpawnWeapon:
			StageMgr.I.SpawnWeapon( _pos );
			log	= "FIND WEAPON!";
			break;
		case	ITEM_EFFECT.WeaponSlot:
			// Raises only the slot limit. The grid keeps its 11 by 11 size.
			m_MaxEquipWeapon	+= 2;
			log	= "+2 SLOT!";
			MainBinder.I.m_WeaponStats.UpdateSetStats();
			break;
		case	ITEM_EFFECT.AddDrone:
			log	= "+ DRONE!";
			SetDroneButton(1);
			break;


		}
		SoundMgr.I.PlaySe( SeType.BreakStageItem );
		SoundMgr.I.PlaySe( SeType.GetStageItem );
		DoMinSound( 1 );
		UiMainPlayerLog.I.SetLog( log, 3 );
	}



	public	void	SetDrone( DRONE_TYPE _type )
	{
		Vector2	playerPos	= PlayerControler.I.GetPlayerTransf.position;
		// Spawns at the player under StageMgr's weapon parent. A prefab without DroneData is
		// destroyed.
		GameObject	drone	= GameObject.Instantiate(
			m_DroneDataArray[ (int)_type ].Prefab, playerPos, Quaternion.identity,
			StageMgr.I.m_WeaponParent );
		DroneData	droneData	= drone.GetComponent< DroneData >();
		if( droneData ) {
			droneData.StartDrone( m_DroneEffect );
		}else {
			Destroy( drone );
		}
	}

	public	void	FuncDrone( DroneData _data )
	{
		SoundMgr.I.PlaySe( SeType.SetWeaponPowerUp );
		switch( _data.m_DroneType )
		{
		case	DRONE_TYPE.Decoy:
			m_CurrentDecoyDrone	= _data;
			// Enemies switch their target from the player to the decoy.
			m_EnemyTargetTransf	= _data.transform;
			break;
		case	DRONE_TYPE.Cash:
			UiMainPlayerLog.I.SetLog( "CASH RUSH!", 3 );
			m_CurrentCashDrone	= _data;
			m_CashDroneRate	= 2;
			break;
		case	DRONE_TYPE.Repair:
			SoundMgr.I.PlaySe( SeType.GetStageItem );
			// Repairs 1 hp on at most (int)(5 × m_DroneEffect) weapons: an effect of 1.5 gives 7.
			int	countDefine	= (int)(5 *m_DroneEffect);
			int	repairNum	= 0;
			foreach( Transform weapon in m_WeaponParent ) {
				WeaponData	data	= weapon.GetComponent< WeaponData >();
				if( data && repairNum < countDefine ) {
					data.RestoreHp(1);
					repairNum++;
				}
			}
			UiMainPlayerLog.I.SetLog( "Repair " +repairNum +" Weapons", 3 );
			break;
		}
	}
	public	void	FuncEndDrone( DroneData _data )
	{
		// Reverts only when the ending drone is the current one, so an older drone expiring does
		// not cancel a newer one's effect.
		switch( _data.m_DroneType )
		{
		case	DRONE_TYPE.Decoy:
			if( m_CurrentDecoyDrone == _data ) {
				m_EnemyTargetTransf	= PlayerControler.I.GetPlayerTransf;
			}
			break;
		case	DRONE_TYPE.Cash:
			if( m_CurrentCashDrone == _data ) {
				m_CashDroneRate	= 1;
			}
			break;
		}
	}

	public	int		GetWeaponsDamage( WEAPON_TYPE _type )
	{
		// Uses the damage computed in InitMain times the attack rate: 30 × 1.25 gives 37. The
		// m_NoDeathEnemy flag forces 0.
		int	damage	= m_AllWeaponDamages[ (int)_type ];
		damage	= (int)(damage * m_AttackDamageRate);
		if( I.m_NoDeathEnemy ) {
			damage	= 0;
		}
		return damage;
	}
	public	int		GetBombDamage()
	{
		// The fixed base of 99999 is scaled by the same attack rate as weapons.
		int	damage	= 99999;
		damage	= (int)(damage*m_AttackDamageRate);
		return damage;
	}
	public	float	GetWeaponsBulletMoveSpeed( WEAPON_TYPE _type )
	{
		WeaponParam	param	= MasterData.I.GetWeaponParam( _type );
		if( param == null ) {
			// Defaults to 30 without master data. Otherwise the master speed is truncated to a
			// whole number.
			return 30;
		}
		return (int)MasterData.I.GetWeaponParam( _type ).MoveSpeed;
	}
	public	float	RateFindWeapon{	get{ return m_RateFindWeapon; } }
	public	float	GetAppearanceRate( WEAPON_TYPE _type )
	{
		return m_AllWeaponAppearanceRate[ (int)_type ];
	}
	public	float	GetValue01( WEAPON_TYPE _type )
	{
		return m_AllWeaponValue01[ (int)_type ];
	}
	public	float	GetValue02( WEAPON_TYPE _type )
	{
		return m_AllWeaponValue02[ (int)_type ];
	}
	public	bool	IsPlayerDeath
	{
		get{
			// True once a miss has taken the life count below zero.
			return m_PlayerRemain < 0;
		}
	}
}
