/*
 * Sets up stages and runs the timed spawning of weapons, stage items, asteroids, random events and
 * enemy groups for the main mode, Voyage and Towards Terra, as a scene singleton reached through
 * I. SetStage is the entry point. In Voyage and Terra it picks random stage data, colors the scene
 * and starts spawn coroutines that loop until stopped. In the main mode it builds or looks up
 * StageData, spawns bosses, replaces the weapons and moves the bomb. CheckSpawnEnemy then starts
 * each enemy group's spawn coroutine once its time has come. The current StageData, the enemy HP
 * rate, the asteroid ring pool and the cached Voyage boss are shared by all of these.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine.UI;

public class StageMgr : MonoBehaviour {

	//ステージの見た目のオブジェクト
	[SerializeField] GameObject[] m_StageObjArray;
	/// <summary>
	/// Main-mode stage table indexed by MainManager.CurrentStageNo; any stage number at or past its
	/// length switches to generated endless data.
	/// </summary>
	[SerializeField] StageData[] m_StageDataArray;
	//現在のステージデータ
	private StageData m_CurrentStageData;

	//ステージの上下左右座標範囲
	[SerializeField] Transform m_MinPos;
	[SerializeField] Transform m_MaxPos;

	//ステージ上に湧くアイテムプレハブ
	[SerializeField] GameObject[] m_WeaponPrefab;
	//ステージ湧き武器生成親
	[SerializeField] public Transform m_WeaponParent;
	[SerializeField] Transform m_StageObjParent;
	/// <summary>
	/// The stage visual currently shown; ChangeStageObj destroys it before instantiating a
	/// replacement, so this code keeps at most one.
	/// </summary>
	private GameObject m_StageObj;

	/// <summary>
	/// One coroutine slot per enemy group of the current main-mode stage, recreated in SetStage;
	/// boss stages use only slot 0, for their reinforcement waves.
	/// </summary>
	private Coroutine[] m_SpawningCorutine;

	[SerializeField] StageBomb m_StageBomb;

	//ステージアイテムプレハブ
	[SerializeField] GameObject m_StageItemPrefab;

	//ボイエージステージアイテム出現中か
	public bool m_VoyageStageItemIsEnable;

	//エンドレスステージ40*n以降や、ボイエージ、宙域モードで使われるボスオブジェクト
	private GameObject m_BossObjCache;
	//エンドレスステージ敵編成リスト
	public EnemyGroupData[] m_EndlessEnemyGroupArray;

	//Palette関連マテリアル
	[SerializeField] Material m_WeaponMaterial;
	[SerializeField] Material m_CashMaterial;
	[SerializeField] Material m_BulletMaterial;
	[SerializeField] Material m_EnemyMaterialMain;
	[SerializeField] Material m_EnemyMaterialSub;
	[SerializeField] Material m_WarmBodyMaterial;
	[SerializeField] Material m_WarmCollMaterial;
	[SerializeField] SpriteRenderer m_GoundSprite;
	[SerializeField] SpriteRenderer[] m_ChangeColorSpriteArray;
	[SerializeField] Text[] m_ChangeColorTextArray;
	[SerializeField] Image[] m_ChangeColorImageArray;
	[SerializeField] ParticleSystem[] m_ChangeColorParticleArray;
	[SerializeField] Image m_TimeBarImage;
	/// <summary>
	/// Colors copied from the current StageData by SetStageColor; they stay white until the first
	/// stage is set and are exposed through the color getters.
	/// </summary>
	private Color m_EnemyColor = Color.white;
	private Color m_GroundColor = Color.white;
	private Color m_PlayerColor = Color.white;

	//parms
	public float m_NoMainModeEnemySpawnTime = 10f;//ボイエージや宙域モードの敵スポーン調整値
	public float m_VoyageNovaTime = 10f;//ヴォイエージで次に星が超新星爆発するまでの時間調整値
	/// <summary>
	/// Exposed as EnemyHpRate; in the main mode it is taken from stage data, in endless it grows by
	/// 0.1 per stage, and in other modes CountUpVoyageEnemy recomputes it from the kill count.
	/// </summary>
	private float m_EnemyHpRate = 1.0f;//ステージによって上昇する敵のHP増減割合
	/// <summary>
	/// Number of groups in a generated non-boss endless stage; SetStage raises it on each endless
	/// stage number divisible by 5.
	/// </summary>
	private int m_EndlessGroupNum = 5;//エンドレスステージで出るグループ数
	/// <summary>アステロイドを事前に生成して配列に保存して再利用する用のプールの総数 </summary>
	private int m_AsteroidPoolNum = 20;
	/// <summary>ボスステージの敵スポーン間隔 </summary>
	private float m_BossStageSpawnEnemyInterval = 8f;


	//==================================================================
	// ボイエージ
	//==================================================================
	[SerializeField] StageData[] m_VoyageStageData;
	//==ランダム発生イベント関連
	//救助ポッドプレハブ
	[SerializeField] GameObject m_RescuePosPrefab;
	//トレジャープレハブ
	[SerializeField] GameObject m_TreasurePrefab;
	//海賊プレハブ
	[SerializeField] GameObject m_PiratePrefab;
	//ボイエージスペシャル敵編成リスト
	[SerializeField] EnemyGroupData[] m_VoyageSpGroupArray;
	//Supernovaプレハブ
	[SerializeField] GameObject m_SupernovaPrefab;
	//メイン以外のモードで湧いた敵数
	public int m_VoyageEnemyCount = 0;

	//==================================================================
	//==宙域モード用
	//テラオブジェクト
	[SerializeField] GameObject m_TerraObj;

	//ステージの流れアステロイド表示親
	[SerializeField] Transform m_AsteroidParent;
	//ステージの流れアステロイドオブジェクト
	[SerializeField] GameObject[] m_AsteroidObjArray;
	/// <summary>アステロイドを事前に生成して配列に保存して再利用する用のプール </summary>
	private GameObject[] m_AsteroidPool;
	/// <summary>次に使用するアステロイドのプールの配列参照番号 </summary>
	private int m_CountUseAsteroid = 0;

	//宙域モードで出すアステロイドコルーチン再生用参照
	/// <summary>ボイエージ/テラで敵キャラを生成するコルーチンの参照保持用</summary>
	public Coroutine m_TerraSpEnemySpawn;
	/// <summary>
	/// These handles are kept so the loops can be stopped from outside; the Voyage loops started in
	/// SetStage are not stored.
	/// </summary>
	public Coroutine m_SpawnAsteroidCorutine;

	/// <summary>
	/// World-speed time accumulated since the last reinforcement wave on a boss stage; reset when a
	/// boss stage starts and after every wave.
	/// </summary>
	private float m_BossStageTimer = 0f;
	/// <summary> エンドレス中か </summary>
	private bool m_IsEndless = false;

	/// <summary>
	/// Images recolored with the player color by SetStageColor; AddDroneButtonImage appends to this
	/// list.
	/// </summary>
	[SerializeField] List<Image> m_DroneButtonImage = new List<Image>();


	/// <summary>
	/// Set by the first Awake; code in this class also goes through it, as SpawnSpEnemyCycle does.
	/// </summary>
	public static StageMgr I { get; private set; }
	//マネージャ初期化
	private void Awake()
	{
		//インスタンス
		if (I != null)
		{
			Destroy(gameObject);
			return;
		}
		I = this;
	}
	/// <summary>
	/// The main-mode path stops the previous stage's group coroutines before replacing them, so it
	/// can be called again for each stage; Voyage and Towards Terra return early after their own
	/// setup.
	/// </summary>
	public void SetStage()
	{
		//宙域モードじゃない場合、流れる用のアステロイドのプールを事前に作る
		if (!GameArchive.I.IsModeMain)
		{
			// A ring pool of asteroids created inactive; SpawnAsteroid reuses these in index order
			// instead of instantiating, so the pool must exist before any SpawnAsteroid call, and
			// it is only built outside the main mode.
			m_AsteroidPool = new GameObject[m_AsteroidPoolNum];
			for (int i = 0; i < m_AsteroidPoolNum; i++)
			{
				GameObject obj = Instantiate(m_AsteroidObjArray[Random.Range(0, m_AsteroidObjArray.Length)], m_AsteroidParent, false);
				obj.SetActive(false);
				m_AsteroidPool[i] = obj;
			}
		}

		//VOYAGEモード
		if (GameArchive.I.IsModeVoyage)
		{
			// At Voyage start, four weapon rolls and two asteroids fill the area at once, then
			// each coroutine keeps spawning on its own interval.
			m_CurrentStageData = m_VoyageStageData[Random.Range(0, m_VoyageStageData.Length)];
			m_NoMainModeEnemySpawnTime = CommonDefine.INTERVAL_VOYAGE_ENEMY;
			m_VoyageNovaTime = Random.Range(CommonDefine.VOYAGE_NOVA_TIME_MIN, CommonDefine.VOYAGE_NOVA_TIME_MAX);
			SetStageColor();
			SpawnWeaponVoyage();
			SpawnWeaponVoyage();
			SpawnWeaponVoyage();
			SpawnWeaponVoyage();
			SpawnAsteroid();
			SpawnAsteroid();
			StartCoroutine(EnemyMgr.I.SpawnCycleNoMainMode());
			StartCoroutine(SpawnWeaponCycle());
			StartCoroutine(VoyageEventCycle());
			StartCoroutine(SpawnItemCycle());
			StartCoroutine(SpawnNovaCycle());
			m_SpawnAsteroidCorutine =StartCoroutine(SpawnAsteroidCycle());
			SetStageBomb();
			return;
		}
		//TOWARDS TERRA
		if (GameArchive.I.IsModeTowardsTerra)
		{
			// Towards Terra draws from the same Voyage stage list but uses the Terra enemy
			// interval and a separate special-enemy loop.
			m_CurrentStageData = m_VoyageStageData[Random.Range(0, m_VoyageStageData.Length)];
			m_NoMainModeEnemySpawnTime = CommonDefine.INTERVAL_TERRA_ENEMY;
			SetStageColor();
			StartCoroutine(EnemyMgr.I.SpawnCycleNoMainMode());
			m_TerraSpEnemySpawn = StartCoroutine(SpawnSpEnemyCycle());

			SetStageBomb();
			//テラの座標をランダム設置
			Vector2 randomVec = RandomAroundPlayerPos(CommonDefine.GOAL_DISTANCE_TERRA, true);
			MainBinder.I.m_TerraTranf = m_TerraObj.transform;
			MainBinder.I.m_TerraTranf.position = randomVec;
			MainBinder.I.m_TerraWay.SetPosition(0, randomVec);
			MainBinder.I.m_TerraWay.SetPosition(1, Vector2.zero);

			LineRenderer glow = MainBinder.I.m_TerraWay.transform.GetChild(0).GetComponentInChildren<LineRenderer>();
			if (glow)
			{
				glow.SetPosition(0, randomVec);
				glow.SetPosition(1, Vector2.zero);
			}

			MainBinder.I.m_TerraWay.gameObject.SetActive(true);
			m_TerraObj.SetActive(true);
			// SpawnWeaponTerra reads m_TerraTranf, so Terra must be positioned before weapons are
			// laid along the route.
			SpawnWeaponTerra();
			SpawnAsteroid();
			m_SpawnAsteroidCorutine = StartCoroutine(SpawnAsteroidCycle());
			return;
		}

		//JEWELS モード
		//ここから先は初回のみ実行。
		if (m_SpawningCorutine != null)
		{
			// Group coroutines from the previous main-mode stage are stopped before the array is
			// replaced, so old groups don't keep spawning into the new stage.
			for (int i = 0; i < m_SpawningCorutine.Length; i++)
			{
				if (m_SpawningCorutine[i] == null) { continue; }
				StopCoroutine(m_SpawningCorutine[i]);
			}
		}
		int current = MainManager.I.CurrentStageNo;
		//ステージデータがない場合はエンドレスにする
		if (current >= m_StageDataArray.Length)
		{
			// Example: with 40 stage entries, stage 40 becomes endless; because 40 is divisible by
			// 5 the group count rises from 5 to 6, and the HP rate left from the previous stage
			// grows by 0.1.
			m_IsEndless = true;
			//５ステージごとに出てくるグループ数が増える
			if (current % 5 == 0)
			{
				m_EndlessGroupNum++;
			}
			//未定義エンドレス敵ステータス増減レート
			m_EnemyHpRate += 0.1f;
			//エンドレス用のステージデータ生成
			m_CurrentStageData = GenerateEndlessStageData();
		}
		else
		{
			m_CurrentStageData = m_StageDataArray[current];
			//ステージデータから参照
			m_EnemyHpRate = m_StageDataArray[current].m_EnemyHpRate;
		}
		// Both branches are clamped here, so the rate stays between 1.0 and 10.0.
		m_EnemyHpRate = Mathf.Clamp(m_EnemyHpRate, 1.0f, 10.0f);

		// A boss stage restarts the reinforcement interval at 8 and the wave timer at zero, and
		// gives MainManager a fresh boss-parameter list.
		if (m_CurrentStageData.IsBossStage)
		{
			//ボスステージ初回はリセット
			m_BossStageSpawnEnemyInterval = 8f;
			//ボスステージ初回は倒したボス敵パラメータリストを作る。
			MainManager.I.m_BossParams = new List<EnemyCommonParam>();
			m_BossStageTimer = 0f;
			//イレギュラーじゃないボスステージはグループが１つめがボス、２つめが取り巻き
			bool _firstGroupIsBoss = false;
			if (m_CurrentStageData.m_EnemyGroups != null && m_CurrentStageData.m_EnemyGroups.Length > 0 && CommonDefine.IsBoss(m_CurrentStageData.m_EnemyGroups[0].m_EnemyNo))
			{
				_firstGroupIsBoss = true;
			}
			// When the first group is a boss, one enemy is spawned per group from each group's
			// enemy number, ignoring the group's count; otherwise a single random boss appears.
			if (_firstGroupIsBoss)
			{
				for (int i = 0; i < m_CurrentStageData.m_EnemyGroups.Length; i++)
				{
					EnemyNo enemyNo = m_CurrentStageData.m_EnemyGroups[i].m_EnemyNo;
					EnemyMgr.I.SpawnEnemy(enemyNo, ENEMY_SPAWN_AREA.RandomCorner);
				}
			}
			else
			{
				//エンドレスボスはランダム選出
				EnemyNo enemyNo = CommonDefine.GetRandomBoss();
				EnemyMgr.I.SpawnEnemy(enemyNo, ENEMY_SPAWN_AREA.RandomCorner);
			}
		}

		// Sized to the group count so CheckSpawnEnemy can store each group's coroutine at the same
		// index; a boss stage needs at least one group, because waves use slot 0.
		m_SpawningCorutine = new Coroutine[m_CurrentStageData.m_EnemyGroups.Length];

		// Clearing the weapon parent first also removes any stage item left from the previous
		// stage, since stage items are parented there too.
		DeleteWeapon();
		SpawnWeapon();
		SpawnItem();
		SetStageBomb();
		MainManager.I.SetStageTimer();
		SetStageColor();
	}

	/// <summary>
	/// Pushes the stage palette to shared materials, UI and particles: the enemy sub and worm body
	/// materials get the enemy color blended 40 percent toward white, and the cash material is
	/// white in Voyage and Terra but black in the main mode.
	/// </summary>
	private void SetStageColor()
	{
		//マテリアルの色をセット
		m_EnemyColor = m_CurrentStageData.m_EnemyColor;
		m_GroundColor = m_CurrentStageData.m_GroundColor;
		m_PlayerColor = m_CurrentStageData.m_PlayerColor;
		m_EnemyMaterialMain.color = m_EnemyColor;
		m_EnemyMaterialSub.color = Color.Lerp(m_EnemyColor, Color.white, 0.4f);
		m_WarmBodyMaterial.color = Color.Lerp(m_EnemyColor, Color.white, 0.4f);
		m_WarmCollMaterial.color = m_EnemyColor;
		m_GoundSprite.color = m_GroundColor;
		m_WeaponMaterial.color = m_PlayerColor;
		m_BulletMaterial.color = m_PlayerColor;
		if (GameArchive.I.IsModeVoyage || GameArchive.I.IsModeTowardsTerra)
		{
			m_CashMaterial.color = Color.white;
		}
		else
		{
			m_CashMaterial.color = Color.black;
		}
		for (int i = 0; i < m_ChangeColorSpriteArray.Length; i++)
		{
			m_ChangeColorSpriteArray[i].color = m_PlayerColor;
		}
		for (int i = 0; i < m_ChangeColorTextArray.Length; i++)
		{
			m_ChangeColorTextArray[i].color = m_PlayerColor;
		}
		for (int i = 0; i < m_ChangeColorImageArray.Length; i++)
		{
			m_ChangeColorImageArray[i].color = m_PlayerColor;
		}
		for (int i = 0; i < m_ChangeColorParticleArray.Length; i++)
		{
			m_ChangeColorParticleArray[i].startColor = m_PlayerColor;
		}
		m_TimeBarImage.color = m_GroundColor;

		//ドローンボタン
		if (m_DroneButtonImage.Count > 0)
		{
			for (int i = 0; i < m_DroneButtonImage.Count; i++)
			{
				m_DroneButtonImage[i].color = m_PlayerColor;
			}
		}

		//Set weapon stats color
		MainBinder.I.m_WeaponStats.UpdateSetStats();
	}

	/// <summary>
	/// ドローンボタンの画像への参照を保持しておく
	/// </summary>
	/// <param name="_image"></param>
	public void AddDroneButtonImage(Image _image)
	{
		// Colored at once because it may be added after SetStageColor has run; later palette
		// changes reach it through the list.
		_image.color = m_PlayerColor;
		m_DroneButtonImage.Add(_image);
	}

	/// <summary>
	/// Every 50 enemies add 0.2 to the HP rate through integer division: after 120 enemies the step
	/// is 2 and the rate is 1.4. The rate is recomputed each time rather than accumulated, and
	/// nothing here caps it.
	/// </summary>
	public void CountUpVoyageEnemy()
	{
		m_VoyageEnemyCount++;

		int step = m_VoyageEnemyCount / 50;

		//敵段階的にHP強化
		m_EnemyHpRate = 1.0f + (0.2f * step);
	}


	/// <summary>
	/// 星のオブジェクトを変更する
	/// </summary>
	public void ChangeStageObj()
	{
		// In Voyage the visual never changes; otherwise it is replaced on every 7th, 4th or 3rd
		// stage number depending on difficulty, and any other difficulty leaves IsSpawn false.
		if (GameArchive.I.IsModeVoyage) { return; }
		int current = MainManager.I.CurrentStageNo;
		bool IsSpawn = false;
		switch (GameArchive.I.CurrentDifficulty)
		{
			case DIFFICULTY.SpaceTrucker: IsSpawn = current % 7 == 0; break;
			case DIFFICULTY.StarFighter: IsSpawn = current % 4 == 0; break;
			case DIFFICULTY.GaracticAce: IsSpawn = current % 3 == 0; break;
		}

		if (IsSpawn)
		{
			if (m_StageObj)
			{
				Destroy(m_StageObj);
			}
			m_StageObj = Instantiate(m_StageObjArray[Random.Range(0, m_StageObjArray.Length)], m_StageObjParent, false);
		}
	}

	/// <summary>
	/// INTERVAL_VOYAGE_WEAPON秒ごとに武器をプレイヤーの周りにスポーン
	/// </summary>
	/// <returns></returns>
	private IEnumerator SpawnWeaponCycle()
	{
		// The first weapon from this loop comes after one full interval, since SetStage already
		// spawned the initial ones directly.
		while (true)
		{
			yield return new WaitForSeconds(CommonDefine.INTERVAL_VOYAGE_WEAPON);
			SpawnWeaponVoyage();
		}
	}

	private IEnumerator SpawnNovaCycle()
	{
		while (true)
		{
			// Waits the current nova time, then draws a new one between VOYAGE_NOVA_TIME_MIN and
			// VOYAGE_NOVA_TIME_MAX for the next wait.
			yield return new WaitForSeconds(m_VoyageNovaTime);
			SpawnNovaVoyage();
			m_VoyageNovaTime = Random.Range(CommonDefine.VOYAGE_NOVA_TIME_MIN, CommonDefine.VOYAGE_NOVA_TIME_MAX);
		}
	}

	/// <summary>
	/// INTERVAL_VOYAGE_ITEM秒ごとにステージアイテムをスポーン
	/// </summary>
	/// <returns></returns>
	private IEnumerator SpawnItemCycle()
	{
		while (true)
		{
			// SpawnItem does nothing while a stage item is flagged as present, so some ticks make
			// no roll at all.
			yield return new WaitForSeconds(CommonDefine.INTERVAL_VOYAGE_ITEM);
			SpawnItem();
		}
	}
	/// <summary>
	/// INTERVAL_VOYAGE_EVENT秒ごとに探索中スペシャルイベント生成
	/// </summary>
	/// <returns></returns>
	IEnumerator VoyageEventCycle()
	{
		while (true)
		{
			yield return new WaitForSeconds(CommonDefine.INTERVAL_VOYAGE_EVENT);
			//敵再生成時間を調整
			m_NoMainModeEnemySpawnTime = Mathf.Clamp(m_NoMainModeEnemySpawnTime -= 0.03f, 0.1f, 10f);
			//============
			bool _canBossSpawn = false;
			// A boss may spawn when none was ever cached or when the cached one is inactive;
			// Unity's null check also treats a destroyed object as null.
			if(m_BossObjCache == null)
			{
				//生成可能
				_canBossSpawn = true;
			}
			else if (!m_BossObjCache.activeSelf)
			{
				//画面内にボスが存在しない場合のみ
				_canBossSpawn = true;
			}

			// Candidates are the indices 0 to count-1 cast back to VOYAGE_EVENT, so the enum
			// values are treated as consecutive from zero; HuntBoss is left out while a boss is
			// active, and the remaining events are equally likely.
			List<int> _rndEventList = new List<int>();
			int length = System.Enum.GetValues(typeof(VOYAGE_EVENT)).Length;
			for (int i = 0; i < length; i++)
			{
				//ボス生成条件を満たさない時は添字に加えない
				if (!_canBossSpawn && i == (int)VOYAGE_EVENT.HuntBoss)
				{
					continue;

				}
				_rndEventList.Add(i);
			}
			int _rndNo = _rndEventList[UnityEngine.Random.Range(0, _rndEventList.Count)];
			VOYAGE_EVENT _event = (VOYAGE_EVENT)_rndNo;

			switch (_event)
			{
				case VOYAGE_EVENT.Rescue:
					SpawnRescuePod();
					// The tutorial opens only while its local rescue flag is unset, switching
					// MainFlow to its Tutorial state before opening the panel.
					if (!LocalDataMgr.I.m_TutorialData.m_TutoRescue)
					{
						//チュートリアル開始(ボイエージ初回のみ)
						MainFlow.I.ChangeState(MainFlow.State.Tutorial);
						UiMainTutorial.I.OpenPanel(UiMainTutorial.State.Rescue);
					}
					break;
				case VOYAGE_EVENT.HuntBoss:
					SpawnBossVoyage();
					break;
				case VOYAGE_EVENT.Bounty:
					SpawnPirate();
					break;
				case VOYAGE_EVENT.TreasureHunt:
					SpawnTreasure();
					if (!LocalDataMgr.I.m_TutorialData.m_TutoTreasure)
					{
						//チュートリアル開始(ボイエージ初回のみ)
						MainFlow.I.ChangeState(MainFlow.State.Tutorial);
						UiMainTutorial.I.OpenPanel(UiMainTutorial.State.Treasure);
					}
					break;
				default: break;
			}
		}
	}

	/// <summary>
	/// 一定秒ごとにアステロイドをスポーン
	/// </summary>
	/// <returns></returns>
	public IEnumerator SpawnAsteroidCycle()
	{
		// The interval is read once when the loop starts; Terra and Voyage use different
		// constants.
		float time = 0f;
		//宙域モードとボイエージで間隔を変える
		if (GameArchive.I.IsModeTowardsTerra)
		{
			time = CommonDefine.INTERVAL_SPAWN_ASTEROID_TERRA;
		}
		else
		{
			time = CommonDefine.INTERVAL_SPAWN_ASTEROID_VOYAGE;
		}

		while (true)
		{
			yield return new WaitForSeconds(time);
			SpawnAsteroid();
		}
	}

	/// <summary>
	/// INTERVAL_TERRA_SP_ENEMY秒ごとに宙域モードペナルティ６種類から敵をランダムスポーン
	/// </summary>
	/// <returns></returns>
	public IEnumerator SpawnSpEnemyCycle()
	{
		while (true)
		{
			yield return new WaitForSeconds(CommonDefine.INTERVAL_TERRA_SP_ENEMY);

			// Each tick starts one randomly chosen special group through the singleton.
			I.SpawnVoyageEnemyGroup();
		}
	}

	/// <summary>
	/// エンドレス用のステージデータを生成
	/// </summary>
	/// <returns></returns>
	private StageData GenerateEndlessStageData()
	{
		// Every endless stage number divisible by 5 becomes a 10-second boss stage; all others
		// last 30 seconds.
		StageData data = new StageData();
		//５ステージごとにボスステージ
		if (MainManager.I.CurrentStageNo % 5 == 0)
		{
			data.IsBossStage = true;
			data.Timer = 10f;
		}
		else
		{
			data.IsBossStage = false;
			data.Timer = 30;
		}
		int GroupNum = m_EndlessGroupNum;
		EnemyGroupData[] enemyGroups;
		//エンドレスでボスならグループ数は1か2
		if (data.IsBossStage)
		{
			//一定ステージまでは１体
			if (MainManager.I.CurrentStageNo >= 25)
			{
				// From stage 25 on, endless boss stages get two random boss groups, and earlier
				// ones get one; each group spawns a single boss at a random corner with no delay.
				enemyGroups = new EnemyGroupData[2];
			}
			else
			{
				enemyGroups = new EnemyGroupData[1];
			}
			for (int i = 0; i < enemyGroups.Length; i++)
			{
				//グループ
				EnemyGroupData enemyGroup = new EnemyGroupData();
				enemyGroup.m_EnemyNo = CommonDefine.GetRandomBoss();
				enemyGroup.m_EnemyNum = 1;
				enemyGroup.m_Interval = 0f;
				enemyGroup.m_Count = 0;
				enemyGroup.m_SpawnArea = ENEMY_SPAWN_AREA.RandomCorner;
				enemyGroup.m_WasStarted = false;

				enemyGroups[i] = enemyGroup;
			}
		}
		else
		{
			//グループ
			enemyGroups = new EnemyGroupData[GroupNum];
			//エンドレス編成リストの添字リスト
			List<int> enemyGroupList = new List<int>();
			// Indices into m_EndlessEnemyGroupArray; picks may repeat, except that Rotater and
			// MiniRotater groups are removed after their first pick, so each appears at most once
			// per stage.
			for (int i = 0; i < m_EndlessEnemyGroupArray.Length; i++)
			{
				enemyGroupList.Add(i);
			}

			for (int i = 0; i < GroupNum; i++)
			{
				//グループ
				EnemyGroupData enemyGroup = new EnemyGroupData();
				int NEXT = enemyGroupList[Random.Range(0, enemyGroupList.Count)];
				enemyGroup = m_EndlessEnemyGroupArray[NEXT];
				if (enemyGroup.m_EnemyNo == EnemyNo.Rotater || enemyGroup.m_EnemyNo == EnemyNo.MiniRotater)
				{
					enemyGroupList.Remove(NEXT);//１回出たら編成リストから外して同じ配置が２連続で出現しないようにする。
				}
				// Start times are spread evenly over the timer, with the first delayed by 3: for
				// Timer 30 and 6 groups they are 3, 5, 10, 15, 20 and 25.
				enemyGroup.m_StartTime = (data.Timer / GroupNum) * i;
				if (i == 0) { enemyGroup.m_StartTime += 3; }
				enemyGroup.m_WasStarted = false;
				enemyGroup.m_Count = 0;

				enemyGroups[i] = enemyGroup;
			}
		}


		data.m_EnemyGroups = enemyGroups;
		//星のカラー
		int no = Random.Range(0, GameArchive.I.m_PaletteArray.Length);
		data.m_GroundColor = GameArchive.I.m_PaletteArray[no].m_GroundColor;
		data.m_PlayerColor = GameArchive.I.m_PaletteArray[no].m_PlayerColor;
		data.m_EnemyColor = GameArchive.I.m_PaletteArray[no].m_EnemyColor;
		data.m_PaletteNo = no;
		return data;
	}

	private void DeleteWeapon()
	{
		// Destroy takes effect after the current update, so children can be removed while
		// iterating without altering the enumeration.
		foreach (Transform child in m_WeaponParent)
		{
			Destroy(child.gameObject);
		}
	}

	/// <summary>
	/// ステージアイテムプレハブをスポーン
	/// </summary>
	private void SpawnItem()
	{
		// Only one stage item exists at a time, because the flag set below blocks later rolls; a
		// roll succeeds when a value from 0 to 100 falls below RATE_APPEAR_STAGE_ITEM.
		if (m_VoyageStageItemIsEnable) { return; }
		float dice = Random.Range(0.0f, 100.0f);

		if (dice < CommonDefine.RATE_APPEAR_STAGE_ITEM)
		{
			//スポーンする場所算出
			float distance = 0f;
			Vector2 spawnPos = Vector2.zero;
			// Rejection sampling: random points inside the stage bounds are drawn until one lies
			// at least 5 units from the player.
			while (distance < 5f)
			{
				spawnPos = new Vector2(Random.Range(StageMinPos.x, StageMaxPos.x), Random.Range(StageMinPos.y, StageMaxPos.y));
				distance = Vector2.Distance(spawnPos, MainBinder.I.m_PlayerTransf.position);
			}
			//スポーン
			GameObject itemObj = Instantiate(m_StageItemPrefab, spawnPos, Quaternion.identity, m_WeaponParent);

			StageItem item = itemObj.GetComponent<StageItem>();
			if (item)
			{
				// The reward in Voyage is 10 plus 10 per equipped weapon; elsewhere it is 10 per
				// stage number. Both are clamped to 10–250, so stage 7 gives 70 and stage 30 gives
				// 250.
				int giveMoney = 10;
				if(GameArchive.I.IsModeVoyage){
					giveMoney = Mathf.Clamp(10 + (MainManager.I.EquipedWeaponNum * 10), 10, 250);
				}else{
					giveMoney = Mathf.Clamp(MainManager.I.CurrentStageNo * 10, 10, 250);
				}
				item.SetItem(giveMoney);
				m_VoyageStageItemIsEnable = true;
			}
			else
			{
				// Without a StageItem component the object is destroyed and the presence flag
				// stays clear.
				Destroy(itemObj);
			}

		}
	}

	/// <summary>
	/// ステージ上に武器アイテムを湧かせる
	/// </summary>
	private void SpawnWeapon()
	{
		// Each of STAGE_WEAPON_MAX trials succeeds with the combined find rate, and at least one
		// weapon always spawns.
		int spawnNum = 0;
		int STAGE_WEAPON_MAX = CommonDefine.STAGE_WEAPON_MAX;

		//一定ステージ以降は装備数が少ないほど出現上限が増える
		if (MainManager.I.CurrentStageNo > 9)
		{
			int MyWeaponNum = MainManager.I.EquipedWeaponNum;
			// After stage 9, fewer equipped weapons mean more trials: 3 equipped gives (10-3)/2 =
			// 3 extra trials, 10 or more gives none, and the bonus caps at 5.
			int maxBonusSpawn = Mathf.Clamp((10 - MyWeaponNum) / 2, 0, 5);
			STAGE_WEAPON_MAX = CommonDefine.STAGE_WEAPON_MAX + maxBonusSpawn;
		}

		float rateAppearWeapon = MainManager.I.RateFindWeapon + MainManager.I.m_AddRateFindWeapon;
		for (int i = 0; i < STAGE_WEAPON_MAX; i++)
		{
			float dice = Random.Range(0.0f, 100.0f);
			if (dice < rateAppearWeapon)
			{
				spawnNum++;
			}
		}
		if (spawnNum <= 0) { spawnNum = 1; }

		//Debug simple -wa-
		if (MainManager.I.m_DebugManyWeapon)
		{
			spawnNum *= 5;
		}

		//フィールドを分割
		List<int> areaList = new List<int>();
		// The stage is cut into a 3×2 grid, with cells 0–2 on the lower row and 3–5 on the upper
		// row; the player's cell is then removed so weapons don't land on them.
		for (int i = 0; i < 6; i++)
		{
			areaList.Add(i);
		}

		//X軸3、Y軸2に区切る。
		float distanceX = (StageMaxPos.x - StageMinPos.x) / 3f;
		float distanceY = (StageMaxPos.y - StageMinPos.y) / 2f;

		//プレイヤーが6区画のどこにいるか判定
		Vector2 pPos = PlayerControler.I.GetPlayerTransf.position;

		int nowPosJudge = 0;
		if (pPos.y > StageMinPos.y + distanceY)
		{
			nowPosJudge = 3;//0~5のオブジェクト配列添字になる
		}
		// Adds the first column whose right edge exceeds the player's x; a player in the upper
		// middle cell gives 3 + 1 = 4.
		for (int x = 0; x < 4; x++)
		{
			if (pPos.x < StageMinPos.x + (distanceX * (x + 1)))
			{
				nowPosJudge += x;
				break;
			}
		}
		//自分がいる区画には湧かないリストにする
		areaList.Remove(nowPosJudge);

		int maxType = System.Enum.GetValues(typeof(WEAPON_TYPE)).Length;
		int sameKind = 0;
		bool isFoundSame = false;//同じ種類
		for (int spawn = 0; spawn < spawnNum; spawn++)
		{
			int kind = 1;

			float dice = Random.Range(0.0f, 100.0f);//アピアランスレート
			float newRate = 0f;
			// With m_FindSameWeapon set, every weapon after the first reuses the kind chosen by
			// the first roll instead of rolling again.
			if (spawn > 0)
			{
				//アイテム湧き数が2以上かつSameWeaponサポートならtrue,同じ種類のやつが連続して出る
				if (MainManager.I.m_FindSameWeapon)
				{
					isFoundSame = true;
				}
			}
			if (isFoundSame)//同じ種類の武器を出す
			{
				kind = sameKind;
			}
			else//通常ガチャ
			{
				// Weighted roll: appearance rates from weapon type 2 upward are summed until the
				// sum exceeds the dice. With rates 30 and 20 for types 2 and 3, a dice of 45 picks
				// type 3; if no sum exceeds the dice, kind stays 1.
				for (int i = 2; i < maxType; i++)//
				{
					float rate = MainManager.I.GetAppearanceRate((WEAPON_TYPE)i);
					newRate += rate;
					if (dice < newRate)
					{
						kind = i;
						sameKind = i;//次回以降同じ種類を出す時用
						break;
					}
				}
			}



			//どの区画にするコード
			bool done = false;
			Vector3 pos = Vector2.zero;
			Vector3 camPos = new Vector3(0, 0, -1);
			int mask = 1 << LayerMask.NameToLayer("StageWall");
			// Random points in the allowed cells are retried until a 2D raycast on the StageWall
			// layer, started one unit toward the camera, hits nothing, which keeps weapons out of
			// walls.
			while (!done)
			{
				int rndArea = areaList[Random.Range(0, areaList.Count)];

				//武器の位置算出
				//武器は座標外の壁にハマるのであえて調整する
				int areaX = rndArea % 3;
				int areaY = 0;
				if (rndArea > 2) { areaY = 1; }
				pos.x = Random.Range(StageMinPos.x + (distanceX * areaX), StageMinPos.x + (distanceX * (areaX + 1)));
				pos.y = Random.Range(StageMinPos.y + (distanceY * areaY), StageMinPos.y + (distanceY * (areaY + 1)));
				pos.z = 0.0f;

				//壁埋まりをRayで回避する
				Ray ray = Camera.main.ScreenPointToRay(pos);
				ray.origin = pos + camPos;
				float rayLen = 10f;
				RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction, rayLen, mask);
				if (!hit.collider)
				{
					done = true;
				}


			}
			//回転を変えるコード
			float rote = Random.Range(0, 4) * 90;
			//武器スポーン
			Instantiate(m_WeaponPrefab[kind], pos, Quaternion.Euler(0, 0, rote), m_WeaponParent);
		}
	}

	/// <summary>
	/// ボイエージ武器湧き
	/// </summary>
	public void SpawnWeaponVoyage()
	{
		//レート
		float rateAppearWeapon = MainManager.I.RateFindWeapon;

		// A single roll against the base find rate, without the added rate used in the main mode
		// and Terra; on success, one weapon lands 40–80 units from the player.
		if (Random.Range(0.0f, 100.0f) < rateAppearWeapon)
		{
			//ランダム抽選
			Vector2 pos = RandomAroundPlayerPos(Random.Range(40f, 80f));
			SpawnWeapon(pos);
		}
	}
	/// <summary>
	/// テラモード
	/// </summary>
	public void SpawnWeaponTerra()
	{
		// Weapons are laid along the straight route from the player to Terra at fractions
		// i/spawnNum for i from 1 to spawnNum-1, so neither end gets one; each slot rolls the find
		// rate on its own.
		int spawnNum = (int)(CommonDefine.GOAL_DISTANCE_TERRA / CommonDefine.SPAWN_WEAPON_DISTANCE_TERRA);

		//レート
		float rateAppearWeapon = MainManager.I.RateFindWeapon + MainManager.I.m_AddRateFindWeapon;
		//Debug simple -wa-
		if (MainManager.I.m_DebugManyWeapon)
		{
			spawnNum *= 5;
		}

		float range = 1f / spawnNum;
		Vector2 playerPos = MainBinder.I.m_PlayerTransf.position;
		Vector2 terraPos = MainBinder.I.m_TerraTranf.position;

		int maxType = System.Enum.GetValues(typeof(WEAPON_TYPE)).Length;
		for (int i = 1; i < spawnNum; i++)
		{
			if (Random.Range(0.0f, 100.0f) <= rateAppearWeapon)
			{
				Vector2 spawnPos = Vector2.Lerp(playerPos, terraPos, range * i);
				Vector2 rndPos = new Vector2(Random.Range(-5f, 5f), Random.Range(-5f, 5f));
				//さしこみ
				//武器抽選
				int kind = 1;//こんぼちゃん

				float dice = Random.Range(0.0f, 100.0f);
				float newRate = 0f;
				for (int z = 2; z < maxType; z++)//ダブルショットから
				{
					float rate = MainManager.I.GetAppearanceRate((WEAPON_TYPE)z);
					newRate += rate;
					if (dice < newRate)
					{
						kind = z;
						break;
					}
				}
				//回転をランダムに
				float rote = Random.Range(0, 4) * 90;
				Instantiate(m_WeaponPrefab[kind], spawnPos, Quaternion.Euler(0, 0, rote), m_WeaponParent);
			}
		}
	}

	/// <summary>
	/// ステージ世界に流れるアステロイドを湧かせる
	/// </summary>
	public void SpawnAsteroid()
	{
		//使用する配列の番号のプールのオブジェクトがアクティブなら
		if (m_AsteroidPool[m_CountUseAsteroid].activeSelf)
		{
			//使用する配列の番号を１つ上にずらす
			m_CountUseAsteroid++;
			//もし使用する配列の番号が入っている配列の総数を越えているなら
			if (m_CountUseAsteroid >= m_AsteroidPoolNum)
			{
				//使用する配列の番号を0に戻す
				m_CountUseAsteroid = 0;
			}
			// When the next pool slot is still active, only the index advances and nothing spawns
			// on this call; the next call tries the following slot.
			return;
		}

		Vector2 pos = Vector2.zero;
		// Terra places asteroids 70 units ahead along the player-to-Terra direction, with up to 5
		// units of jitter on each axis; other modes use a random point 50 units from the player.
		float spawnDis = 70f;
		if (GameArchive.I.IsModeTowardsTerra)
		{
			Vector2 playerPos = MainBinder.I.m_PlayerTransf.position;
			Vector2 terraPos = MainBinder.I.m_TerraTranf.position;
			Vector2 range = terraPos - playerPos;//プレイヤーとテラの差
			range = range.normalized * spawnDis;
			Vector2 rndPos = new Vector2(Random.Range(-5f, 5f), Random.Range(-5f, 5f));
			pos = playerPos + range + rndPos;
		}
		else
		{
			pos = RandomAroundPlayerPos(50f);
		}

		GameObject asteroidobj = m_AsteroidPool[m_CountUseAsteroid];
		//位置
		asteroidobj.transform.position = pos;
		//大きさ
		float size = Random.Range(15, 50);
		// The integer overload of Random.Range is used above, so the scale is a whole number from
		// 15 to 49.
		asteroidobj.transform.localScale = Vector3.one * size;
		//オブジェクト有効化
		asteroidobj.SetActive(true);

		//次に使用する配列の番号を１つ上にずらす
		m_CountUseAsteroid++;
		//もし使用する配列の番号が入っている配列の総数を越えているなら
		if (m_CountUseAsteroid >= m_AsteroidPoolNum)
		{
			//使用する配列の番号を0に戻す
			m_CountUseAsteroid = 0;
		}
	}

	/// <summary>
	/// The rescue pod appears 100 units from the player, with a three-second localized log and an
	/// alarm sound.
	/// </summary>
	public void SpawnRescuePod()
	{
		Vector2 randomVec = RandomAroundPlayerPos(100f);
		Instantiate(m_RescuePosPrefab, randomVec, Quaternion.identity);

		//TEXT
		if (GameArchive.I.RegionIsJapan())
		{
			UiMainPlayerLog.I.SetLog("救難信号アリ", 3f);
		}
		else
		{
			UiMainPlayerLog.I.SetLog("Rescue Signal", 3f);
		}
		SoundMgr.I.PlaySe(SeType.AlarmSignal);
	}

	/// <summary>
	/// Treasure spawns much farther out, 250–400 units away, with the same log and sound pattern.
	/// </summary>
	public void SpawnTreasure()
	{
		Vector2 randomVec = RandomAroundPlayerPos(Random.Range(250f, 400f));
		Instantiate(m_TreasurePrefab, randomVec, Quaternion.identity);

		//TEXT
		if (GameArchive.I.RegionIsJapan())
		{
			UiMainPlayerLog.I.SetLog("トレジャー探査機キドウ", 3f);
		}
		else
		{
			UiMainPlayerLog.I.SetLog("Activated Treasure Scaner", 3f);
		}
		SoundMgr.I.PlaySe(SeType.AlarmSignal);
	}

	/// <summary>
	/// The pirate spawns close, 30–50 units away, and plays Alarm instead of AlarmSignal.
	/// </summary>
	public void SpawnPirate()
	{
		Vector2 randomVec = RandomAroundPlayerPos(Random.Range(30f, 50f));
		Instantiate(m_PiratePrefab, randomVec, Quaternion.identity);

		//TEXT
		if (GameArchive.I.RegionIsJapan())
		{
			UiMainPlayerLog.I.SetLog("賞金首ガ逃走チュウ！\n処刑セヨ！", 3f);
		}
		else
		{
			UiMainPlayerLog.I.SetLog("Kill Pirate for Bounties!", 3f);
		}
		SoundMgr.I.PlaySe(SeType.Alarm);
	}

	/// <summary>
	/// 超新星生成
	/// </summary>
	public void SpawnNovaVoyage()
	{
		// The supernova appears 40–60 units away; DoMinSound is called with 10 and the danger and
		// supernova sounds play before it is instantiated.
		Vector2 pos = RandomAroundPlayerPos(Random.Range(40f, 60f));

		MainManager.I.DoMinSound(10f);
		SoundMgr.I.PlaySe(SeType.AlarmDanger);
		SoundMgr.I.PlaySe(SeType.Supernova);
		if (GameArchive.I.RegionIsJapan())
		{
			UiMainPlayerLog.I.SetLog("スーパーノヴァ接近中！\n回避セヨ！", 3f);
		}
		else
		{
			UiMainPlayerLog.I.SetLog("ESCAPE!\nSupernova Comin'!", 3f);
		}

		Instantiate(m_SupernovaPrefab, pos, Quaternion.identity);

	}

	public void SpawnBossVoyage()
	{
		bool _canSpawn = false;
		// Uses the same gate as the event loop; the returned object is cached so later checks can
		// see whether this boss is still active.
		if (m_BossObjCache == null)
		{
			_canSpawn = true;
		}
		else if(!m_BossObjCache.activeSelf)
		{
			//画面内にボスが居なかったらスポーン許可
			_canSpawn = true;
		}

		if (_canSpawn)
		{
			SoundMgr.I.PlaySe(SeType.Alarm);

			if (GameArchive.I.RegionIsJapan())
			{
				UiMainPlayerLog.I.SetLog("大型船ノ信号アリ", 3f);
			}
			else
			{
				UiMainPlayerLog.I.SetLog("Big Battleship Signal", 3f);
			}
			Vector2 pos = RandomAroundPlayerPos(Random.Range(60f, 100f));
			EnemyNo boss = CommonDefine.GetRandomBoss();
			m_BossObjCache = EnemyMgr.I.InstanceEnemy(boss, pos);
		}
	}


	/// <summary> プレイヤーの周囲のランダムな位置を返す </summary>
	/// <returns></returns>
	public Vector2 RandomAroundPlayerPos(float _radi, bool _isTerra = false)
	{
		// Picks one of 20 direction indices (1–20), or for Terra 6–7 or 16–17, then offsets the
		// player position by the radius along the cosine and sine of an angle computed from that
		// index.
		Vector2 pos = Vector2.zero;
		//20方向から選ぶ
		int MAX_DIVIDE = 20;
		float radius = _radi;
		int cycle = 0;

		if (_isTerra)
		{
			if (Random.Range(0, 2) == 1)
			{
				cycle = Random.Range(6, 8);
			}
			else
			{
				cycle = Random.Range(16, 18);
			}
		}
		else
		{
			//1~20 角度生成
			cycle = Random.Range(1, MAX_DIVIDE + 1);
		}
		pos = PlayerControler.I.GetPlayerTransf.position;
		// Integer division: 360 / 20 is 18 before the conversion to float.
		float DegreeOne = 360 / MAX_DIVIDE;

		float angle = (90 - DegreeOne * (cycle * Mathf.Deg2Rad));
		//中心から半径分ずらす
		pos.x += radius * Mathf.Cos(angle);
		pos.y += radius * Mathf.Sin(angle);
		return pos;
	}

	/// <summary>
	/// 外部指定から武器をランダム生成
	/// </summary>
	/// <param name="_pos"></param>
	public void SpawnWeapon(Vector2 _pos)
	{
		//抽選
		int kind = 1;
		// The same weighted roll as the main-mode drop, defaulting to kind 1 when no cumulative
		// rate exceeds the dice.
		float dice = Random.Range(0.0f, 100.0f);
		float newRate = 0f;
		for (int i = 2; i < System.Enum.GetValues(typeof(WEAPON_TYPE)).Length; i++)
		{
			float rate = MainManager.I.GetAppearanceRate((WEAPON_TYPE)i);
			newRate += rate;
			if (dice < newRate)
			{
				kind = i;
				break;
			}
		}
		// The rotation is one of 0, 90, 180 or 270 degrees.
		float rote = Random.Range(0, 4) * 90;
		Instantiate(m_WeaponPrefab[kind], _pos, Quaternion.Euler(0, 0, rote), m_WeaponParent); ;
	}

	/// <summary>
	/// ステージ敵生成タイマーを進め、どの敵キャラグループを生成するか判定し生成する
	/// </summary>
	public void CheckSpawnEnemy()
	{
		//EnemyGroupで指定した起動時間で敵の配列を回し、起動する。
		//ステージのタイマーの残りが敵グループの起動時間を越えると起動する。


		if (m_CurrentStageData.IsBossStage)
		{
			// Time accrues by world speed on each call. Once past the interval, the interval
			// shrinks by 2 percent, or by 1 percent when more than one boss parameter is recorded,
			// and is clamped to 3–10. From 8 at 2 percent it reaches the 3 floor after about 49
			// waves.
			m_BossStageTimer += SelnobexTime.GetWorldSpeed();
			//敵が中途半端にあらわれる
			if (m_BossStageTimer > m_BossStageSpawnEnemyInterval)
			{
				//タイムリミットを無慈悲に削っていく。
				//下限の３秒まで減衰させる
				float RATE = 0.98f;
				//倒したボスが複数なら減衰を緩める
				if (MainManager.I.m_BossParams.Count > 1)
				{
					RATE = 0.99f;
				}
				m_BossStageSpawnEnemyInterval *= RATE;
				m_BossStageSpawnEnemyInterval = Mathf.Clamp(m_BossStageSpawnEnemyInterval, 3f, 10f);
				m_BossStageTimer = 0f;
				// Waves draw from the endless group list starting at index 1, so entry 0 is never
				// used here; any wave still running in slot 0 is stopped before the new one
				// starts.
				EnemyGroupData spawningGroup = m_EndlessEnemyGroupArray[Random.Range(1, m_EndlessEnemyGroupArray.Length)];
				if (m_SpawningCorutine[0] != null)
				{
					StopCoroutine(m_SpawningCorutine[0]);
				}
				m_SpawningCorutine[0] = StartCoroutine(EnemyMgr.I.SpawnCycle(spawningGroup));
			}
		}
		else
		{
			// Elapsed time is the stage Timer minus MainManager's StageTimer; each group whose
			// m_StartTime has passed starts once and is flagged m_WasStarted, so later calls skip
			// it.
			float stageTimer = GetCurrentStageData.Timer - MainManager.I.StageTimer;
			for (int i = 0; i < GetCurrentStageData.m_EnemyGroups.Length; i++)
			{
				//起動している場合は以降の処理を飛ばす。
				if (GetCurrentStageData.m_EnemyGroups[i].m_WasStarted)
				{
					continue;
				}
				//そうじゃなければ起動時間かどうか見る
				if (stageTimer > GetCurrentStageData.m_EnemyGroups[i].m_StartTime)
				{
					//敵生成を開始する(主に編成数ぶん生成する)
					m_SpawningCorutine[i] = StartCoroutine(EnemyMgr.I.SpawnCycle(GetCurrentStageData.m_EnemyGroups[i]));
					//一度起動したことを記録
					GetCurrentStageData.m_EnemyGroups[i].m_WasStarted = true;
				}
			}
		}
	}

	/// <summary>
	/// 宙域モードなどのメイン以外のモードで使われるので、配列内にあるランダム敵６種類から出現を開始する
	/// </summary>
	public void SpawnVoyageEnemyGroup()
	{
		// Each special group is equally likely; the coroutine handle is not kept, so it can't be
		// stopped individually from here.
		int groupNo = UnityEngine.Random.Range(0, m_VoyageSpGroupArray.Length);
		StartCoroutine(EnemyMgr.I.SpawnCycle(m_VoyageSpGroupArray[groupNo]));
	}

	//====================================
	//Utility
	//====================================
	/// <summary>
	/// ステージ上にボムを配置する
	/// </summary>
	public void SetStageBomb()
	{
		// Placement uses the same 5-unit rejection sampling as stage items, the scale is random
		// from 5 to STAGE_BOMB_MAX_RANGE, and SetBomb runs only after the bomb is reactivated.
		m_StageBomb.gameObject.SetActive(false);
		//スポーンする場所算出
		float distance = 0f;
		Vector2 spawnPos = Vector2.zero;
		while (distance < 5f)
		{
			spawnPos = new Vector2(Random.Range(StageMinPos.x, StageMaxPos.x), Random.Range(StageMinPos.y, StageMaxPos.y));
			distance = Vector2.Distance(spawnPos, MainBinder.I.m_PlayerTransf.position);
		}
		//スポーン

		m_StageBomb.transform.position = spawnPos;
		m_StageBomb.transform.localScale = Vector3.one * Random.Range(5f, CommonDefine.STAGE_BOMB_MAX_RANGE);

		m_StageBomb.gameObject.SetActive(true);
		m_StageBomb.SetBomb();

	}

	public void DisableStageBomb()
	{
		m_StageBomb.gameObject.SetActive(false);
	}

	//====================================
	//GET-ACC
	//====================================
	public Vector2 StageMinPos { get { return m_MinPos.position; } }
	public Vector2 StageMaxPos { get { return m_MaxPos.position; } }
	public StageData GetCurrentStageData { get { return m_CurrentStageData; } }
	public float EnemyHpRate { get { return m_EnemyHpRate; } }

	public GameObject GetWeaponPrefab(WEAPON_TYPE _type)
	{
		// Indexes the prefab array directly by enum value, so the array order must match
		// WEAPON_TYPE.
		return m_WeaponPrefab[(int)_type];
	}
	//色系
	public Color EnemyColor { get { return m_EnemyColor; } }
	public Color GroundColor { get { return m_GroundColor; } }
	public Color PlayerColor { get { return m_PlayerColor; } }

}
