/*
 * Drives a level's top-level flow as a state machine whose nested state classes change the time
 * scale, open UI panels and run the warp animation between stages. Start registers the states and
 * enters ChangingStage, whose tween sequence swaps the stage and then picks Tutorial, Gaming or
 * Result. Pause, Miss, Result and Resurrect are entered from outside, and the retry or quit
 * handlers leave the scene, sometimes after an interstitial ad. The nested states reach back into
 * MainFlow through Owner to read and write its private fields.
 */
using DG.Tweening;
using UnityEngine;

public class MainFlow : StateObjectBase<MainFlow, MainFlow.State>
{
    //-------- public variable
    public static MainFlow I { get; private set; }

    

    //-------- private variable
    private float m_MainCameraSizeBase = 0f;

    /// <summary>
    /// Set by the Gaming state on Enter and cleared on Exit, so it is true only while play is
    /// running.
    /// </summary>
    private bool m_IsGaming = false;
    /// <summary>
    /// Scene to load once CheckAd finishes, with or without an ad; retry and quit set it before
    /// calling CheckAd.
    /// </summary>
    private SCENE m_NextScene = SCENE.Dock;

    //-------- public method
    void Awake()
    {
        // The first instance keeps the static slot and any later duplicate destroys its own
        // GameObject.
        if (I != null)
        {
            Object.Destroy(gameObject);
            return;
        }

        I = this;
    }

    // Use this for initialization
    void Start()
    {
        // The list is filled in the same order as the State enum, from None to Tutorial.
        stateList.Add(new StateMainNone(this));
        stateList.Add(new StateMainGaming(this));
        stateList.Add(new StateMainMiss(this));
        stateList.Add(new StateMainResult(this));
        stateList.Add(new StateMainChangingStage(this));
        stateList.Add(new StateMainPause(this));
        stateList.Add(new StateMainResurrect(this));
        stateList.Add(new StateMainTutorial(this));

        stateMachine = new StateMachine<MainFlow>();
        // Main setup runs before the first state change, so ChangingStage can read the stage
        // number and mode it relies on.
        MainManager.I.InitMain();
        ChangeState(State.ChangingStage);

    }

    // button event
    public void PushPause()
    {
        // Pause is ignored outside Gaming, so a press during a warp, result or tutorial does
        // nothing.
        if (!IsCurrentState(State.Gaming)) return;

        ChangeState(State.Pause);
    }

    public void RcvRetry()
    {
        // Retry and quit both reset the game timer, and they differ only in the scene chosen.
        GameArchive.I.ResetGameTimer();
        m_NextScene = SCENE.Main;
        CheckAd();
    }

    public void RcvQuitMainGame()
    {
        GameArchive.I.ResetGameTimer();
        m_NextScene = SCENE.Dock;
        CheckAd();
    }

    private void CheckAd()
    {
        bool isTriggerAdOn = false;

        // The elapsed-time threshold is checked first and the play-count threshold only when it is
        // not met; either one alone triggers the ad.
        if (GameArchive.I.m_InterAdTimer >= CommonDefine.TriggerTimerShowAd)
        {
            isTriggerAdOn = true;
        }
        else if (GameArchive.I.m_InterAdCount >= CommonDefine.TriggerCountShowAd)
        {
            isTriggerAdOn = true;
        }

        if (isTriggerAdOn)
        {
            // The scene change is deferred to RcvWatchedAd, so it happens only once the ad reports
            // back.
            AdMobInterstitial.I.Show(RcvWatchedAd);
        }
        else
        {
            SceneSelecter.I.ChangeScene(m_NextScene, 1f);
        }
    }

    public void RcvWatchedAd()
    {
        // Both ad counters are cleared, so the next ad needs the timer or the count to build up
        // again.
        GameArchive.I.m_InterAdCount = 0;
        GameArchive.I.m_InterAdTimer = 0.0f;
        SceneSelecter.I.ChangeScene(m_NextScene, 1f);
    }

    public bool IsGaming { get { return m_IsGaming; } }

    public enum State
    {
        None,
        Gaming,
        Miss,
        Result,
        ChangingStage,
        Pause,
        WcallResurrect,
        Tutorial,
    }

    public class StateMainNone : State<MainFlow>
    {
        public StateMainNone(MainFlow owner) : base(owner) { }

        public override void Enter()
        {
        }

        public override void Execute()
        {
        }

        public override void Exit()
        {
        }
    }


    public class StateMainGaming : State<MainFlow>
    {
        public StateMainGaming(MainFlow owner) : base(owner) { }

        public override void Enter()
        {
            // The speed setting replaces whatever time scale the previous state left behind.
            Owner.m_IsGaming = true;
            SelnobexTime.SetTimeScale(GameArchive.I.CurrentGameSpeedSetting);
        }

        public override void Execute()
        {
            MainManager.I.UpdateTimer();
        }

        public override void Exit()
        {
            Owner.m_IsGaming = false;
        }
    }

    public class StateMainMiss : State<MainFlow>
    {
        public StateMainMiss(MainFlow owner) : base(owner) { }

        public override void Enter()
        {
            // Play freezes on a miss until this state exits, which puts the scale back to 1.
            SelnobexTime.SetTimeScale(0f);
        }

        public override void Execute()
        {
            
        }

        public override void Exit()
        {
            SelnobexTime.SetTimeScale(1f);
        }
    }


    public class StateMainResult : State<MainFlow>
    {
        public StateMainResult(MainFlow owner) : base(owner) { }

        public override void Enter()
        {
            // The scale stays at 0 and the Exit is empty, so the result screen runs while the game
            // stays frozen.
            SelnobexTime.SetTimeScale(0f);
            UiResult.I.ChangeState(UiResult.State.ResultIntro);
        }

        public override void Execute()
        {
        }

        public override void Exit()
        {
        }
    }

    public class StateMainChangingStage : State<MainFlow>
    {
        public StateMainChangingStage(MainFlow owner) : base(owner) { }

        public override void Enter()
        {
            SelnobexTime.SetTimeScale(0f);

            // Voyage is checked before Towards Terra, and any other mode shows the stage number
            // instead.
            if(GameArchive.I.IsModeVoyage)
            {
                MainBinder.I.m_ZoneText.text = "Take a Voyage";
            }
            else if (GameArchive.I.IsModeTowardsTerra)
            {
                MainBinder.I.m_ZoneText.text = "Towards Terra";
            }
            else
            {
                MainBinder.I.m_ZoneText.text = "Planet " + MainManager.I.CurrentStageNo;
            }

            SoundMgr.I.PlaySe(SeType.PrepareWarp);

            // → カメラ寄る
            Owner.m_MainCameraSizeBase = Camera.main.fieldOfView;    // 戻り先を保存

            // SetUpdate(true) makes each tween run independent of Time.timeScale, so the warp
            // plays while the scale is 0. The camera centres on the player in 0.49 s while the
            // field of view narrows to 20 over 0.5 s.
            DOTween.Sequence().
                SetUpdate(true).
                Append(
                    MainBinder.I.m_MainCameraTransf.DOMove(new Vector3(MainBinder.I.m_PlayerTransf.position.x, MainBinder.I.m_PlayerTransf.position.y, -10f), 0.49f).
                        SetEase(Ease.Linear).
                        SetUpdate(true)).
                Join(
                    Camera.main.DOFieldOfView(20f, 0.5f).SetUpdate(true).
                        SetEase(Ease.InCubic)).
                AppendCallback(() => 
                {
                    // ワープ
                    // →ステージを交換
                    SoundMgr.I.PlaySe(SeType.Warp);
                    SoundMgr.I.PlaySe(SeType.Warp2);

                    // This callback fires after the zoom-in ends and swaps the old stage's score,
                    // money, enemies and bombs for the new stage.
                    MainManager.I.StartUpdateScore();
                    MainManager.I.DeleteMoney();

                    EnemyMgr.I.DisableAllEnemy();
                    StageMgr.I.DisableStageBomb();
                    StageMgr.I.ChangeStageObj();

                    MainBinder.I.m_BackGroundEffect.transform.position = Vector3.zero;
                    if (GameArchive.I.IsModeMain)
                    {
                        MainBinder.I.m_BackGroundEffect.ChangeSprite();
                    }

                    // →位置を頭に
                    StageMgr.I.SetStage();
                    // Keeps the camera's offset from the player at z -10; after the zoom the
                    // camera sits over the player, so the offset is near (0,0,-10).
                    Vector3 camPos = MainBinder.I.m_MainCameraTransf.position - MainBinder.I.m_PlayerTransf.position;
                    camPos.z = -10.0f;

                    PlayerControler.I.gameObject.SetActive(false);
                    // Moves the player to the origin with its GameObject switched off, then the
                    // camera is placed at the same offset from it.
                    MainBinder.I.m_PlayerTransf.position = Vector2.zero;
                    PlayerControler.I.gameObject.SetActive(true);

                    MainBinder.I.m_MainCameraTransf.position = camPos;
                    // The wall starts 600 units out in local z and is tweened back to z 0 over 2
                    // s.
                    MainBinder.I.m_WallObj.localPosition = new Vector3(0f, 0f, 600f);

                    // →ワープエフェクト起動
                    MainBinder.I.m_WarpEffect.Play();

                    // →ワープグラウンド起動
                    MainBinder.I.m_BackGroundEffectFollow.m_IsFollow = false;
                    MainBinder.I.m_WarpGroundMaskTransf.localScale = Vector3.one;
                    MainBinder.I.m_WarpGroundMaskTransf.gameObject.SetActive(true);
                }).
                AppendInterval(0.2f).
                Append(
                    Camera.main.DOFieldOfView(Owner.m_MainCameraSizeBase, 2f).
                        SetUpdate(true).
                        SetEase(Ease.Linear)).
                Join(
                    MainBinder.I.m_ZoneText.rectTransform.DOAnchorPosY(0f, 1f).SetUpdate(true)).
                Join(
                    MainBinder.I.m_WallObj.DOMoveZ(0f, 2f).SetUpdate(true).
                        SetEase(Ease.Linear)).
                Join(
                    MainBinder.I.m_PlayerTransf.DOMoveY(4f, 1.2f).
                        SetEase(Ease.OutQuart).
                        SetUpdate(true).
                        OnComplete(() =>
                        {
                            // Rises to y 4 in 1.2 s, then this 0.8 s drop brings the player back
                            // to y 0, 2 s in all to match the field-of-view and wall tweens.
                            MainBinder.I.m_PlayerTransf.DOMoveY(0f, 0.8f).
                            SetEase(Ease.InQuart).
                            SetUpdate(true);
                        })).
                AppendCallback(() =>
                {
                    // This callback fires after the 2 s return; the ground mask grows to scale 3
                    // in 0.3 s and is then hidden.
                    MainBinder.I.m_WarpGroundMaskTransf.DOScale(3f, 0.3f).SetUpdate(true).OnComplete(()=> 
                    {
                        // ワープグラウンドを消す
                        MainBinder.I.m_WarpGroundMaskTransf.gameObject.SetActive(false);
                    });
                    MainBinder.I.m_BackGroundEffectFollow.m_IsFollow = true;
                    MainBinder.I.m_ZoneText.rectTransform.DOAnchorPosY(-250f, 1f).SetUpdate(true);

                    // 粒子を止める
                    MainBinder.I.m_WarpEffect.Stop();

                    // プレイを始めるか練習に行くか
                    if (MainManager.I.CurrentStageNo == 1)
                    {
                        // On stage 1, if the main tutorial is not marked done, the Tutorial state
                        // runs first; otherwise play starts at once.
                        if (!LocalDataMgr.I.m_TutorialData.m_TutoMain)
                        {
                            Owner.ChangeState(State.Tutorial);
                            UiMainTutorial.I.OpenPanel(UiMainTutorial.State.Main);
                        }
                        else
                        {
                            Owner.ChangeState(State.Gaming);
                        }
                        
                        // 駒を補充
                        MainManager.I.AddLifeForNewPilot();

                        // エネルギー粒子開始
                        if (GameArchive.I.IsModeMain)
                        {
                            MainBinder.I.m_BackGroundEffect.m_CanEmit = true;
                        }

                        // 音楽を始める
                        MainManager.I.PlayRandomMusic();
                        // The life refill, music and stage rate run on stage 1 whether the
                        // tutorial opens or not.
                        MainManager.I.UpdateStageRate();
                    }
                    else if(GameArchive.I.CurrentDifficulty == DIFFICULTY.SpaceTrucker && MainManager.I.CurrentStageNo > CommonDefine.EASY_END_STAGE)
                    {
                        // Passing the last stage for the difficulty ends the run in Result, with
                        // no music or stage-rate update.
                        Owner.ChangeState(State.Result);
                    }
                    else if(GameArchive.I.CurrentDifficulty == DIFFICULTY.StarFighter && MainManager.I.CurrentStageNo > CommonDefine.NORMAL_END_STAGE)
                    {
                        Owner.ChangeState(State.Result);
                    }
                    else
                    {
                        // Any other stage goes straight back to play with new music.
                        Owner.ChangeState(State.Gaming);
                        MainManager.I.PlayRandomMusic();
                        MainManager.I.UpdateStageRate();
                    }
                });
            
        }

        public override void Execute()
        {

        }

        public override void Exit()
        {
            // Leaving ChangingStage sets the time scale to 1.
            SelnobexTime.SetTimeScale(1f);
        }
    }

    public class StateMainPause : State<MainFlow>
    {
        public StateMainPause(MainFlow owner) : base(owner) { }

        public override void Enter()
        {
            // Play stays frozen while the pause panel is open; leaving the state sets the scale
            // back to 1.
            SelnobexTime.SetTimeScale(0f);
            UiPause.I.OpenPause();
        }

        public override void Execute()
        {
            
        }

        public override void Exit()
        {
            SelnobexTime.SetTimeScale(1f);
        }
    }

    public class StateMainResurrect : State<MainFlow>
    {
        public StateMainResurrect(MainFlow owner) : base(owner) { }

        public override void Enter()
        {
            SelnobexTime.SetTimeScale(0f);
            

            // The true argument makes the 1 s delay ignore the frozen time scale, so the panel
            // still opens.
            DOVirtual.
                DelayedCall(1f, () => 
                {
                    UiResurrection.I.OpenPanel();

                }, true).
                SetUpdate(true);
        }

        public override void Execute()
        {
           
        }

        /// <summary>
        /// Exit leaves the time scale unchanged, so the next state's Enter sets it.
        /// </summary>
        public override void Exit()
        {
            
        }
    }

    public class StateMainTutorial : State<MainFlow>
    {
        public StateMainTutorial(MainFlow owner) : base(owner) { }

        public override void Enter()
        {
            // Play stays frozen during the tutorial, and its empty Exit does not unfreeze it.
            SelnobexTime.SetTimeScale(0f);
        }

        public override void Execute()
        {

        }

        public override void Exit()
        {

        }
    }

}
