/*
 * Continue panel with two states: None while hidden and Wait while it waits for a choice.
 * OpenPanel works only from None; it shows the panel and enters Wait once the UI fade ends.
 * Declining sends the flow to Result. Watching an ad, if AdMobReward reports one loaded, flags
 * m_ShowRewardAd and resumes play through AfterWatchAdComeBack after the closing fade.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;

/// <summary>
/// コンティニューパネル
/// 親 MainUi
/// </summary>
public class UiResurrection : StateObjectBase<UiResurrection, UiResurrection.State>
{
    public static UiResurrection I { get; private set; }

    public enum State
    {
        None,
        Wait,
    }

    [SerializeField] private Transform m_MainPanel;


    private void Awake()
    {
        if(I != null) {
            Destroy(gameObject);
            return;
        }

        I = this;
    }

    void Start()
    {
        stateList.Add(new StateResurrectionNone(this));
        stateList.Add(new StateResurrectionWait(this));

        stateMachine = new StateMachine<UiResurrection>();
        ChangeState(State.None);
    }

    public void OpenPanel()
    {
        // Repeated opens are ignored once the panel has reached Wait.
        if (!IsCurrentState(State.None)) { return; }

        SoundMgr.I.PlaySe(SeType.OpenPanel);

        // パネル開く
        m_MainPanel.localScale = Vector3.one;
        // Wait is entered only in the fade callback, so the buttons do nothing while the 0.8 s
        // fade runs.
        MainBinder.I.m_MainUiFade.FadeOut(0.8f, () => {
                ChangeState(State.Wait);
        }, 0.5f);
    }

    public void ClosePanel(bool _resurrect)
    {
        if (!IsCurrentState(State.Wait)) { return; }

        // Leaving Wait first makes any further presses do nothing while the closing fade runs.
        ChangeState(State.None);

        // 結果行き or コンティニュー
        MainBinder.I.m_MainUiFade.FadeIn(0.5f, () => {
            // The panel is hidden by zero scale only after the fade completes.
            m_MainPanel.localScale = Vector3.zero;
            if (_resurrect) {
                MainManager.I.AfterWatchAdComeBack();
            }
            else {
                MainFlow.I.ChangeState(MainFlow.State.Result);
            }
        });    
    }

    public void PushNoAd()
    {
        if (!IsCurrentState(State.Wait)) { return; }

        ClosePanel(false);
    }


    public void PushWatchAd()
    {
        if (!IsCurrentState(State.Wait)) { return; }

        // If no ad is loaded, the press does nothing and the panel stays in Wait.
        if (AdMobReward.I.CheckLoadAd()) {
            FuncResurrect();
        }
    }

    private void FuncResurrect()
    {
        MainManager.I.m_ShowRewardAd = true;
        // ClosePanel proceeds only from Wait, and this keeps that true.
        ChangeState(State.Wait);
        ClosePanel(true);
    }

    #region Description 各状態の更新関数
    public class StateResurrectionNone : State<UiResurrection>
    {
        public StateResurrectionNone(UiResurrection owner) : base(owner) { }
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

    public class StateResurrectionWait : State<UiResurrection>
    {
        public StateResurrectionWait(UiResurrection owner) : base(owner) { }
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
    #endregion
}
