/*
 * Shows the end-of-run result screen and applies its outcome. SetResult fills the score and cash
 * texts for the current mode, updates and saves stored records, and reports achievement progress.
 * StartResult then plays a tween intro on unscaled time that ends in CheckAd. CheckAd shows a
 * rewarded ad, shows an interstitial, or goes straight to StartAddExp, and the ad paths also lead
 * back to StartAddExp. StartAddExp animates the experience bar and may open the new-ship panel.
 * ButtonVisible then fades in the buttons and enters State.Wait, the only state in which the
 * Pushed handlers do anything.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UiResult : StateObjectBase<UiResult, UiResult.State>
{
	/// <summary>
	/// Set once in Awake; other code reaches the result screen through it.
	/// </summary>
	public static UiResult I { get; private set; }

	[SerializeField]
	GameObject m_MainPanel = null;
	[SerializeField]
	Image m_Filter = null;
	[SerializeField]
	Transform m_TitleTranf = null;
	[SerializeField]
	Transform m_ScoreTranf = null;
	[SerializeField]
	Transform m_CashTranf = null;
	[SerializeField]
	Text m_TitleText = null;
	[SerializeField]
	Text m_ScoreResultText = null;
	[SerializeField]
	Text m_MoneyResultText = null;
	[SerializeField]
	CanvasGroup m_ButtonCanvasGroup = null;
	[SerializeField]
	Transform m_HighScoreTextTransf = null;
	[SerializeField]
	GameObject m_AdBonusButtonObj = null;
	[SerializeField]
	Text m_AdBonusText = null;
	[SerializeField]
	GameObject m_LetsUpgradeImageObj = null;
	[SerializeField]
	FollowPos m_CameraFollow = null;

	/// <summary>
	/// Both are set in SetResult: m_IsHighScore drives the high score label and a ranking save,
	/// while m_IsHighScorePlanet only triggers the save.
	/// </summary>
	bool m_IsHighScore;
	bool m_IsHighScorePlanet;
	/// <summary>
	/// Set by RcvGetReward during a rewarded ad and read by AfterWatchedVideo to choose between the
	/// bonus and the failure message.
	/// </summary>
	bool m_GetReward;

	[SerializeField]
	Transform m_UnlockNewShipPanel = null;
	[SerializeField]
	Image m_ExpBarImage = null;
	[SerializeField]
	CanvasGroup m_ExpBarCanvasG = null;
	[SerializeField]
	Sprite m_ShipsBody = null;
	[SerializeField]
	Image[] m_NewShipImageArray00 = null;
	[SerializeField]
	Image[] m_NewShipImageArray01 = null;
	[SerializeField]
	Image[] m_NewShipImageArray02 = null;
	[SerializeField]
	Text m_NewShipsNameText = null;

	/// <summary>
	/// True when the experience gain reaches the next unlock threshold; it decides whether the fill
	/// tween ends in the unlock panel or in the buttons.
	/// </summary>
	bool m_IsUnlockNewShip;

	/// <summary>
	/// Overwritten in SetResult with the value CommonDefine.GetAdBonus computes from the run's
	/// cash.
	/// </summary>
	int m_AdBonus = 300;
	/// <summary>
	/// Seconds each of the title, score and cash rows takes to scale in during StartResult.
	/// </summary>
	float m_TimeVisibleText = 0.5f;

	void Awake()
	{
		// A later instance destroys its own GameObject, so the first one stays as I.
		if (I != null)
		{
			Destroy(gameObject);
			return;
		}
		I = this;
	}

	void Start()
	{
		// States are added in the same order as the members of the State enum.
		stateList.Add(new StateResultNone(this));
		stateList.Add(new StateResultIntro(this));
		stateList.Add(new StateResultWait(this));
		stateList.Add(new StateResultWatchAd(this));
		stateList.Add(new StateResultUnlockExp(this));
		stateMachine = new StateMachine<UiResult>();
		ChangeState(State.None);
		// The panel stays hidden until the StartResult sequence activates it.
		m_MainPanel.SetActive(false);
	}

	public void SetResult()
	{
		GameArchive.I.ResetGameTimer();
		// Declared outside the mode branches because the record check further down compares it; it
		// stays 0 whenever no Terra time is computed.
		float terraTime = 0.0f;
		m_MainPanel.SetActive(false);
		m_AdBonusButtonObj.SetActive(false);
		if (!LocalDataMgr.I.m_TutorialData.m_TutoDock)
		{
			m_AdBonusButtonObj.SetActive(false);
			m_LetsUpgradeImageObj.SetActive(true);
		}
		if (MainManager.I.CurrentStageNo <= 2 && !GameArchive.I.IsModeVoyage)
		{
			m_AdBonusButtonObj.SetActive(false);
		}

		if (GameArchive.I.IsModeVoyage)
		{
			m_ScoreResultText.text = MainManager.I.Score.ToString();
		}
		else if (GameArchive.I.IsModeTowardsTerra)
		{
			if (MainManager.I.IsPlayerDeath)
			{
				m_ScoreResultText.text = "No Time";
			}
			else
			{
				// Truncates to two decimals rather than rounding: 12.3456 becomes 1234.56, floors
				// to 1234 and shows as 12.34 sec. The truncated value is also what gets stored as
				// a record.
				terraTime = MainManager.I.TerraTimer;
				terraTime *= 100.0f;
				terraTime = Mathf.Floor(terraTime);
				terraTime /= 100.0f;
				m_ScoreResultText.text = terraTime + " sec";
			}
		}
		else
		{
			m_ScoreResultText.text = MainManager.I.Score.ToString();
		}

		m_MoneyResultText.text = MainManager.I.Cash.ToString();
		m_AdBonus = CommonDefine.GetAdBonus(MainManager.I.Cash);
		m_AdBonusText.text = "+" + m_AdBonus.ToString();

		m_IsHighScore = false;
		m_IsHighScorePlanet = false;
		if (GameArchive.I.IsModeVoyage)
		{
			if (MainManager.I.Score > LocalDataMgr.I.m_RankingData.NewHighYoyageScore)
			{
				m_IsHighScore = true;
				LocalDataMgr.I.m_RankingData.NewHighYoyageScore = MainManager.I.Score;
			}
		}
		else if (GameArchive.I.IsModeMain)
		{
			// Stage number minus one counts the planets survived, so finishing on stage 6 stores
			// 5, but only when it beats the saved value.
			if (MainManager.I.CurrentStageNo - 1 > LocalDataMgr.I.m_RankingData.NewSurvivePlanet)
			{
				m_IsHighScorePlanet = true;
				LocalDataMgr.I.m_RankingData.NewSurvivePlanet = MainManager.I.CurrentStageNo - 1;
			}
			if (MainManager.I.Score > LocalDataMgr.I.m_RankingData.NewHighscore)
			{
				m_IsHighScore = true;
				LocalDataMgr.I.m_RankingData.NewHighscore = MainManager.I.Score;
			}
		}
		else if (!MainManager.I.IsPlayerDeath)
		{
			// Only Terra mode with a surviving player reaches here. A lower time is a record, and
			// Short and any other distance are tracked separately.
			if (GameArchive.I.CurrentTerraDistance == TERRA_DISTANCE.Short)
			{
				if (terraTime < LocalDataMgr.I.m_RankingData.NewTerraHighScoreTime)
				{
					m_IsHighScore = true;
					LocalDataMgr.I.m_RankingData.NewTerraHighScoreTime = terraTime;
				}
			}
			else if (terraTime < LocalDataMgr.I.m_RankingData.NewTerraLongHighScoreTime)
			{
				m_IsHighScore = true;
				LocalDataMgr.I.m_RankingData.NewTerraLongHighScoreTime = terraTime;
			}
		}

		// Ranking data is saved when either record flag is set, but the high score label shows
		// only for a score or time record.
		if (m_IsHighScore)
		{
			LocalDataMgr.I.Save(LOCAL_DATA.RankingData);
			m_HighScoreTextTransf.gameObject.SetActive(true);
		}
		else
		{
			if (m_IsHighScorePlanet)
			{
				LocalDataMgr.I.Save(LOCAL_DATA.RankingData);
			}
			m_HighScoreTextTransf.gameObject.SetActive(false);
		}

		// Runs in every mode before game data is saved; the palette number is stored only in main
		// mode.
		GameArchive.I.GetLostCash(MainManager.I.Cash);
		if (GameArchive.I.IsModeMain)
		{
			LocalDataMgr.I.m_GameData.m_CurrentPaletteNo = StageMgr.I.GetCurrentStageData.m_PaletteNo;
		}
		LocalDataMgr.I.Save(LOCAL_DATA.GameData);

		// Progress is the stored best divided by the target, not this run's score: a best of
		// 150000 reports 0.5 toward 300000.
		if (GameArchive.I.IsModeVoyage)
		{
			float voyage300000 = LocalDataMgr.I.m_RankingData.NewHighYoyageScore / 300000.0f;
			RankingUtility.ReportProgress(ACHIEVEMENT.VoyageScore300000, voyage300000, null);
			float voyage500000 = LocalDataMgr.I.m_RankingData.NewHighYoyageScore / 500000.0f;
			RankingUtility.ReportProgress(ACHIEVEMENT.VoyageScore500000, voyage500000, null);
			float rescue100 = LocalDataMgr.I.m_GameData.m_RescueNum / 100.0f;
			RankingUtility.ReportProgress(ACHIEVEMENT.Rescue100Human, rescue100, null);
		}
		else
		{
			float survive500000 = LocalDataMgr.I.m_RankingData.NewHighscore / 500000.0f;
			RankingUtility.ReportProgress(ACHIEVEMENT.SurviveScore500000, survive500000, null);
			float survive1000000 = LocalDataMgr.I.m_RankingData.NewHighscore / 1000000.0f;
			RankingUtility.ReportProgress(ACHIEVEMENT.SurviveScore1000000, survive1000000, null);
			float survive2000000 = LocalDataMgr.I.m_RankingData.NewHighscore / 2000000.0f;
			RankingUtility.ReportProgress(ACHIEVEMENT.SurviveScore2000000, survive2000000, null);
			float planet15 = LocalDataMgr.I.m_RankingData.NewSurvivePlanet / 15.0f;
			RankingUtility.ReportProgress(ACHIEVEMENT.SurvivePlanet15, planet15, null);
			float planet20 = LocalDataMgr.I.m_RankingData.NewSurvivePlanet / 20.0f;
			RankingUtility.ReportProgress(ACHIEVEMENT.SurvivePlanet20, planet20, null);
			float planet25 = LocalDataMgr.I.m_RankingData.NewSurvivePlanet / 25.0f;
			RankingUtility.ReportProgress(ACHIEVEMENT.SurvivePlanet25, planet25, null);
		}
		// Boss-kill progress is reported in every mode, and ReportScore runs after all progress
		// reports.
		float killBoss25 = LocalDataMgr.I.m_GameData.m_KillBossNum / 25.0f;
		RankingUtility.ReportProgress(ACHIEVEMENT.Hunt25BigWarship, killBoss25, null);
		RankingUtility.ReportScore();

		if (GameArchive.I.IsModeVoyage)
		{
			m_TitleText.text = "VOYAGE RUSULT";
		}
		else if (GameArchive.I.IsModeMain)
		{
			// Difficulties other than the three listed leave the title text as it was.
			switch (GameArchive.I.CurrentDifficulty)
			{
				case DIFFICULTY.SpaceTrucker:
					m_TitleText.text = "SPACE TRUCKER'S RUSULT";
					break;
				case DIFFICULTY.StarFighter:
					m_TitleText.text = "STAR FIGHRT'S RESULT";
					break;
				case DIFFICULTY.GaracticAce:
					m_TitleText.text = "GARACTIC ACE'S RESULT";
					break;
			}
		}
		else if (MainManager.I.IsPlayerDeath)
		{
			// Only Terra mode reaches this branch; its title depends on whether the player died.
			m_TitleText.text = "LOST WAY TO TERRA";
		}
		else
		{
			m_TitleText.text = "WELCOME BACK HERO";
		}
	}

	public void StartResult()
	{
		SoundMgr.I.StopBgm(1.0f);
		SetResult();
		// The buttons start transparent and non-interactive until ButtonVisible. Each row starts
		// at zero height and ten times its width, so the tweens below open it out.
		m_ButtonCanvasGroup.alpha = 0.0f;
		m_ButtonCanvasGroup.interactable = false;
		m_TitleTranf.localScale = new Vector3(10.0f, 0.0f, 1.0f);
		m_ScoreTranf.localScale = new Vector3(10.0f, 0.0f, 1.0f);
		m_CashTranf.localScale = new Vector3(10.0f, 0.0f, 1.0f);

		// SetUpdate(true) runs the sequence on unscaled time, so it plays even when the time scale
		// is zero. The FOV widens to 140 while the rotation resets, both over 2 seconds; then the
		// panel appears. Title, score and cash each open in m_TimeVisibleText seconds after their
		// sound, and CheckAd runs one second later, about 4.5 seconds in all.
		DOTween.Sequence()
			.SetUpdate(true)
			.OnStart(() =>
			{
				m_Filter.enabled = true;
				m_CameraFollow.m_IsFollow = false;
				if (GameArchive.I.IsModeMain)
				{
					// Only main mode moves the camera, to (0, 0, -10) over the same 2 seconds as
					// the zoom.
					MainBinder.I.m_MainCameraTransf.DOMove(new Vector3(0.0f, 0.0f, -10.0f), 2.0f)
						.SetEase(Ease.InExpo)
						.SetUpdate(true);
				}
				MainBinder.I.m_MainUiFade.FadeOut(5.0f, null, 0.0f);
			})
			.Append(Camera.main.DOFieldOfView(140.0f, 2.0f).SetEase(Ease.InExpo).SetUpdate(true))
			.Join(MainBinder.I.m_MainCameraTransf.DOLocalRotateQuaternion(Quaternion.Euler(Vector3.zero), 2.0f).SetEase(Ease.InExpo).SetUpdate(true))
			.AppendCallback(() =>
			{
				m_MainPanel.SetActive(true);
			})
			.AppendCallback(() =>
			{
				SoundMgr.I.PlaySe(SeType.Result01, 1.0f, 1.0f, 0.0f);
			})
			.Append(m_TitleTranf.DOScaleX(1.0f, m_TimeVisibleText).SetEase(Ease.Linear).SetUpdate(true))
			.Join(m_TitleTranf.DOScaleY(1.0f, m_TimeVisibleText).SetEase(Ease.InExpo).SetUpdate(true))
			.AppendCallback(() =>
			{
				SoundMgr.I.PlaySe(SeType.Result02, 1.0f, 1.0f, 0.0f);
			})
			.Append(m_ScoreTranf.DOScaleX(1.0f, m_TimeVisibleText).SetEase(Ease.Linear).SetUpdate(true))
			.Join(m_ScoreTranf.DOScaleY(1.0f, m_TimeVisibleText).SetEase(Ease.InExpo).SetUpdate(true))
			.AppendCallback(() =>
			{
				SoundMgr.I.PlaySe(SeType.Result03, 1.0f, 1.0f, 0.0f);
			})
			.Append(m_CashTranf.DOScaleX(1.0f, m_TimeVisibleText).SetEase(Ease.Linear).SetUpdate(true))
			.Join(m_CashTranf.DOScaleY(1.0f, m_TimeVisibleText).SetEase(Ease.InExpo).SetUpdate(true))
			.AppendInterval(1.0f)
			.AppendCallback(() =>
			{
				CheckAd();
			});
	}

	void StartAddExp()
	{
		// Entering UnlockShip first is what later lets CloseUnlockPanel pass its guard.
		ChangeState(State.UnlockShip);
		int nextUnlockExp = CommonDefine.GetNextUnlockExp(false);
		// A negative threshold is treated as no further ship to unlock, so the bar is skipped and
		// the buttons appear.
		if (nextUnlockExp < 0)
		{
			ButtonVisible();
			return;
		}
		SoundMgr.I.PlayBgm(BgmType.Result, 1.0f, false, 0.0f, false);

		int currentExp = LocalDataMgr.I.m_GameData.m_Exp;
		int prevUnlockExp = CommonDefine.GetNextUnlockExp(true);
		// Experience below the previous threshold is raised to it and stored, so the bar never
		// starts below empty.
		if (currentExp < prevUnlockExp)
		{
			currentExp = prevUnlockExp;
			LocalDataMgr.I.m_GameData.m_Exp = prevUnlockExp;
		}
		// Bar fraction between the two thresholds: with previous 100, next 300 and 150 exp it is
		// 0.25.
		float startRate = (float)(currentExp - prevUnlockExp) / (float)(nextUnlockExp - prevUnlockExp);
		m_ExpBarImage.fillAmount = startRate;

		// One experience point per 1000 score, by integer division: a score of 120000 adds 120,
		// making 270, which is a fraction of 0.85.
		int addExp = MainManager.I.Score / 1000;
		int newExp = LocalDataMgr.I.m_GameData.m_Exp + addExp;
		// A gain past the next threshold is capped at that threshold.
		if (newExp > nextUnlockExp)
		{
			newExp = nextUnlockExp;
			m_IsUnlockNewShip = true;
		}
		float _newRate = (float)(newExp - prevUnlockExp) / (float)(nextUnlockExp - prevUnlockExp);
		// Fill duration is the fraction gained plus one second, e.g. 0.85 - 0.25 + 1 = 1.6
		// seconds.
		float _time = _newRate - startRate + 1.0f;
		// Landing exactly on the threshold also counts as an unlock. The unlock level is raised
		// before saving, so SetUnlockedShipInfo reads the new level.
		m_IsUnlockNewShip = _newRate >= 1.0f;
		if (m_IsUnlockNewShip)
		{
			_newRate = 1.0f;
			LocalDataMgr.I.m_GameData.m_ShipUnlockLv++;
		}
		LocalDataMgr.I.m_GameData.m_Exp = newExp;
		LocalDataMgr.I.Save(LOCAL_DATA.GameData);

		m_ExpBarCanvasG.alpha = 0.0f;
		// The bar fades in over 0.3 seconds, then fills, then shows either the unlock panel or the
		// buttons.
		m_ExpBarCanvasG.DOFade(1.0f, 0.3f)
			.SetUpdate(true)
			.OnComplete(() =>
			{
				m_ExpBarImage.DOFillAmount(_newRate, _time)
					.SetUpdate(true)
					.OnComplete(() =>
					{
						if (m_IsUnlockNewShip)
						{
							OpenUnlockNewShip();
						}
						else
						{
							ButtonVisible();
						}
					});
			});
	}

	public void OpenUnlockNewShip()
	{
		m_IsUnlockNewShip = true;
		SoundMgr.I.PlaySe(SeType.SetWeaponMech, 1.0f, 1.0f, 0.0f);
		// Fills the ship preview before the panel scales in.
		SetUnlockedShipInfo();
		m_UnlockNewShipPanel.gameObject.SetActive(true);
		m_UnlockNewShipPanel.DOScale(1.0f, 0.3f).SetUpdate(true);
	}

	public void CloseUnlockPanel()
	{
		// Ignored outside UnlockShip, which StartAddExp enters before the panel can open.
		if (!IsCurrentState(State.UnlockShip))
		{
			return;
		}
		SoundMgr.I.PlaySe(SeType.Button_Act, 1.0f, 1.0f, 0.0f);
		m_UnlockNewShipPanel.DOScale(0.0f, 0.3f)
			.SetUpdate(true)
			.OnComplete(() =>
			{
				m_UnlockNewShipPanel.gameObject.SetActive(false);
				ButtonVisible();
			});
	}

	void SetUnlockedShipInfo()
	{
		// The ship type is the unlock level cast directly, after StartAddExp has already raised
		// it.
		SHIP_TYPE shipType = (SHIP_TYPE)LocalDataMgr.I.m_GameData.m_ShipUnlockLv;
		int[,] weaponArray = CommonDefine.GetWeaponArray(shipType);
		// For a 3 by 3 layout center is 1, so cell [1,1] shows the ship body instead of a weapon.
		int center = weaponArray.GetLength(0) / 2;
		Image[] imageRow = new Image[3];
		for (int row = 0; row < weaponArray.GetLength(0); row++)
		{
			for (int col = 0; col < weaponArray.GetLength(1); col++)
			{
				// Rows 0, 1 and 2 map to the three serialized image rows, and each column indexes
				// one image in that row.
				switch (row)
				{
					case 0:
						imageRow = m_NewShipImageArray00;
						break;
					case 1:
						imageRow = m_NewShipImageArray01;
						break;
					case 2:
						imageRow = m_NewShipImageArray02;
						break;
				}
				// A zero cell hides its image; a nonzero value is a weapon type whose sprite is
				// loaded.
				if (weaponArray[row, col] != 0)
				{
					if (row == center && col == center)
					{
						imageRow[col].sprite = m_ShipsBody;
					}
					else
					{
						imageRow[col].sprite = CommonDefine.LoadWeaponSprite((WEAPON_TYPE)weaponArray[row, col]);
					}
					imageRow[col].enabled = true;
				}
				else
				{
					imageRow[col].enabled = false;
				}
			}
		}
		m_NewShipsNameText.text = CommonDefine.GetShipTypeName(shipType);
	}

	public void CheckAd()
	{
		// Priority goes to a pending rewarded ad, then the interstitial count threshold, then the
		// interstitial timer; otherwise experience starts at once.
		if (MainManager.I.m_ShowRewardAd)
		{
			PushAdBonusButton();
		}
		else if (GameArchive.I.m_InterAdCount >= CommonDefine.TriggerCountShowAd)
		{
			AdMobInterstitial.I.Show(CallBackInterAd);
		}
		else if (GameArchive.I.m_InterAdTimer >= CommonDefine.TriggerTimerShowAd)
		{
			AdMobInterstitial.I.Show(CallBackInterAd);
		}
		else
		{
			StartAddExp();
		}
	}

	/// <summary>
	/// Both interstitial triggers restart after any watched ad, and experience is added afterwards.
	/// </summary>
	public void RcvWatchedAd()
	{
		GameArchive.I.m_InterAdCount = 0;
		GameArchive.I.m_InterAdTimer = 0.0f;
		StartAddExp();
	}

	public void ButtonVisible()
	{
		// The buttons become interactable only when the fade finishes, and entering Wait then
		// enables the Pushed handlers.
		m_ButtonCanvasGroup.DOFade(1.0f, 0.5f)
			.SetUpdate(true)
			.OnComplete(() =>
			{
				m_ButtonCanvasGroup.interactable = true;
				ChangeState(State.Wait);
			});
	}

	public void PushedRetry()
	{
		// Ignored until the buttons are shown; switching to None before handing off makes repeated
		// presses do nothing.
		if (!IsCurrentState(State.Wait))
		{
			return;
		}
		SoundMgr.I.PlaySe(SeType.Button_Act, 1.0f, 1.0f, 0.0f);
		ChangeState(State.None);
		MainFlow.I.RcvRetry();
	}

	public void PushedQuit()
	{
		if (!IsCurrentState(State.Wait))
		{
			return;
		}
		SoundMgr.I.PlaySe(SeType.Button_Act, 1.0f, 1.0f, 0.0f);
		ChangeState(State.None);
		MainFlow.I.RcvQuitMainGame();
	}

	public void PushedRanking()
	{
		if (!IsCurrentState(State.Wait))
		{
			return;
		}
		SoundMgr.I.PlaySe(SeType.Button_Act, 1.0f, 1.0f, 0.0f);
		RankingUtility.ShowLeaderboardUI();
	}

	public void PushedShare()
	{
		// Only plays the button sound.
		if (!IsCurrentState(State.Wait))
		{
			return;
		}
		SoundMgr.I.PlaySe(SeType.Button_Act, 1.0f, 1.0f, 0.0f);
	}

	public void DoAdBonus()
	{
		SoundMgr.I.PlaySe(SeType.BuyUpgrade, 1.0f, 1.0f, 0.0f);
		// The bonus goes through the same GetLostCash call as the run's cash, and the text shows
		// both amounts, e.g. "1200 + 300".
		GameArchive.I.GetLostCash(m_AdBonus);
		m_MoneyResultText.text = MainManager.I.Cash + " + " + m_AdBonus;
		RcvWatchedAd();
	}

	public void PushAdBonusButton()
	{
		// Cleared before showing so a reward from an earlier ad is not counted. CallBackReward is
		// the end handler and RcvGetReward the reward callback.
		m_GetReward = false;
		AdMobReward.I.SetEndRewardedHandler(CallBackReward);
		AdMobReward.I.Show(RcvGetReward, null);
	}

	public void RcvGetReward()
	{
		m_GetReward = true;
	}

	public void AfterWatchedVideo()
	{
		if (m_GetReward)
		{
			DoAdBonus();
		}
		else
		{
			string message = string.Empty;
			// The message language follows the region code. Experience is then added as usual,
			// without the bonus.
			if (GameArchive.I.RegionCode == REGION.JAPANESE)
			{
				message = "報酬を受け取れませんでした。";
			}
			else
			{
				message = "Could not receive the rewards.";
			}
			CommonDialog.I.AddText(message, 3.0f);
			StartAddExp();
		}
	}

	public void CallBackReward()
	{
		// The ad's end callback only starts a coroutine, so AfterWatchedVideo runs one frame
		// later, outside the callback.
		StartCoroutine(DelayAfterReward());
	}

	IEnumerator DelayAfterReward()
	{
		yield return null;
		AfterWatchedVideo();
	}

	public void CallBackInterAd()
	{
		// Interstitials get the same one-frame delay before the counters reset and experience is
		// added.
		StartCoroutine(DelayAfterInterAd());
	}

	IEnumerator DelayAfterInterAd()
	{
		yield return null;
		RcvWatchedAd();
	}

	/// <summary>
	/// A state that does nothing; Retry and Quit return here so the button handlers stop acting.
	/// </summary>
	public class StateResultNone : global::State<UiResult>
	{
		public StateResultNone(UiResult owner) : base(owner) { }

		public override void Enter() { }

		public override void Execute() { }

		public override void Exit() { }
	}

	/// <summary>
	/// Its Enter starts the result sequence; the other states leave Enter empty and only mark where
	/// the flow is.
	/// </summary>
	public class StateResultIntro : global::State<UiResult>
	{
		public StateResultIntro(UiResult owner) : base(owner) { }

		public override void Enter()
		{
			Owner.StartResult();
		}

		public override void Execute() { }

		public override void Exit() { }
	}

	public class StateResultWait : global::State<UiResult>
	{
		public StateResultWait(UiResult owner) : base(owner) { }

		public override void Enter() { }

		public override void Execute() { }

		public override void Exit() { }
	}

	public class StateResultWatchAd : global::State<UiResult>
	{
		public StateResultWatchAd(UiResult owner) : base(owner) { }

		public override void Enter() { }

		public override void Execute() { }

		public override void Exit() { }
	}

	public class StateResultUnlockExp : global::State<UiResult>
	{
		public StateResultUnlockExp(UiResult owner) : base(owner) { }

		public override void Enter() { }

		public override void Execute() { }

		public override void Exit() { }
	}

	/// <summary>
	/// Checked through IsCurrentState to gate the button and panel handlers.
	/// </summary>
	public enum State
	{
		None,
		ResultIntro,
		Wait,
		WatchAd,
		UnlockShip,
	}
}
