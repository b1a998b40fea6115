/*
 * Offers a random support module in return for watching a rewarded ad, using a three-state
 * machine: None while closed, Wait while the panel is shown, and Watching during the ad. OpenPanel
 * refuses when GameArchive already holds a support; otherwise it fades the dock panel out before
 * entering Wait. PushWatch registers two AdMobReward callbacks: RcvGetReward only sets
 * m_GetReward, and the end handler CallBackReward waits one frame before AfterWatchedVideo reads
 * that flag. If the flag is set, FuncGetSupport stores a random support and shows the result; if
 * not, a notice is queued and the panel returns to Wait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// ランダムサポートのUI
/// </summary>
public class UiRandomSupport : StateObjectBase<UiRandomSupport, UiRandomSupport.State>
{
    /// <summary>状態</summary>
    public enum State
    {
        /// <summary>待機</summary>
        None,
        /// <summary>パネル出してる</summary>
        Wait,
        /// <summary>動画見てるよ!</summary>
        Watching,
    }

    /// <summary>パネル</summary>
    [SerializeField] private Transform m_MainPanel = null;
    /// <summary>キャンセル画像</summary>
    [SerializeField] private Image m_CancelImage = null;
    /// <summary>サポートタイトルテキスト</summary>
    [SerializeField] private Text m_SupportText = null;

    /// <summary>動画を見るボタンObj</summary>
    [SerializeField] private GameObject m_WatchButtonObj = null;
    /// <summary>解説テキストのObj</summary>
    [SerializeField] private GameObject m_DetailTextObj = null;

    /// <summary>合否発表テキストのObj</summary>
    [SerializeField] private Text m_ResultText = null;

    /// <summary>リワード取得したかどうか</summary>
    private bool m_GetReward = false;

    /// <summary>プロパティ</summary>
    public static UiRandomSupport I { get; private set; } = null;

    private void Awake()
    {
        if (I != null)
        {
            Destroy(gameObject);
            return;
        }
        I = this;
    }

    #region StateMachine

    private void Start()
    {
        stateList.Add(new StateRandomSupportNone(this));
        stateList.Add(new StateRandomSupportWait(this));
        stateList.Add(new StateRandomSupportWatching(this));
        stateMachine = new StateMachine<UiRandomSupport>();

        // The label shows the current support from CommonDefine as soon as the scene starts.
        ChangeSupportText();
        this.ChangeState(State.None);
    }

    #endregion

    #region ボタン関数

    public void OpenPanel()
    {
        if (!IsCurrentState(State.None)) { return; }

        // If a support is already held, the panel stays closed and DockFlow goes straight back to
        // Wait.
        if (GameArchive.I.CurrentSupport != RANDOM_SUPPORT.None)
        {
            SoundMgr.I.PlaySe(SeType.Button_NoAct, 1f, 1f);
            DockFlow.I.ChangeState(DockFlow.State.Wait);
            return;
        }

        SoundMgr.I.PlaySe(SeType.OpenPanel, 1f, 1f);

        m_DetailTextObj.SetActive(true);
        m_ResultText.gameObject.SetActive(false);
        m_MainPanel.localScale = Vector3.one;

        DockFlow.I.m_DockPanelFade.FadeOut(0.8f, () =>
        {
            // The cancel image starts catching clicks only once the fade-out ends.
            m_CancelImage.raycastTarget = true;
            m_CancelImage.enabled = true;
            ChangeState(State.Wait);
        }, 0.5f);
    }

    public void ClosePanel()
    {
        // Guarding on Wait means the panel cannot be closed while an ad is in Watching.
        if (!IsCurrentState(State.Wait)) { return; }

        ChangeState(State.None);

        SoundMgr.I.PlaySe(SeType.Button_Cancel, 1f, 1f);
        m_CancelImage.raycastTarget = false;
        m_CancelImage.enabled = false;

        DockFlow.I.m_DockPanelFade.FadeIn(0.5f, () =>
        {
            m_MainPanel.localScale = Vector3.zero;
            DockFlow.I.ChangeState(DockFlow.State.Wait);
        });
    }

    /// <summary>
    /// サポートのテキストを変更
    /// </summary>
    private void ChangeSupportText()
    {
        m_SupportText.text = CommonDefine.GetRandomSupportLog();
    }

    /// <summary>
    /// 通常通りの動画
    /// </summary>
    public void PushWatch()
    {
        if (!IsCurrentState(State.Wait)) { return; }

        SoundMgr.I.PlaySe(SeType.Button_Act, 1f, 1f);
        // Entering Watching before showing the ad blocks any further watch or close press until
        // the result comes back.
        ChangeState(State.Watching);

        AdMobReward.I.SetEndRewardedHandler(CallBackReward);
        AdMobReward.I.Show(RcvGetReward);
    }

    /// <summary>
    /// 動画の報酬をもらえたよ！
    /// </summary>
    public void RcvGetReward()
    {
        m_GetReward = true;
    }

    public void AfterWatchedVideo()
    {
        // On failure the state returns to Wait with the watch button still shown, so the player
        // can try again.
        if (!m_GetReward)
        {
            string textStr = string.Empty;
            if (GameArchive.I.RegionCode == REGION.JAPANESE)
            {
                textStr = "報酬を受け取れませんでした。";
            }
            else
            {
                textStr = "Could not receive the rewards.";
            }
            CommonDialog.I.AddText(textStr);
            ChangeState(State.Wait);
        }
        else
        {
            FuncGetSupport();
        }
    }

    public void CallBackReward()
    {
        StartCoroutine(DelayAfterReward());
    }

    IEnumerator DelayAfterReward()
    {
        // One frame passes between the end handler and the check of m_GetReward.
        yield return null;
        AfterWatchedVideo();
    }

    /// <summary>
    /// ボタンを押した後報酬処理
    /// </summary>
    private void FuncGetSupport()
    {
        SoundMgr.I.PlaySe(SeType.BuyUpgrade, 1f, 1f);

        // The int overload of Random.Range excludes its upper bound, and the lower bound of 1
        // means 0 is never picked: for a four-value enum the result is 1, 2 or 3.
        int setSupport = UnityEngine.Random.Range(1, Enum.GetValues(typeof(RANDOM_SUPPORT)).Length);

        // The watch button is hidden after a success, so no second ad can be started from this
        // panel.
        m_WatchButtonObj.SetActive(false);
        GameArchive.I.SetRandomSupport(setSupport);
        // The label is refreshed after SetRandomSupport so it names the support just stored.
        ChangeSupportText();

        m_DetailTextObj.SetActive(false);

        string result = string.Empty;
        if (GameArchive.I.RegionIsJapan())
        {
            result = "船体に" + CommonDefine.GetRandomSupportLog() + "モジュールを設置！\n\n" + CommonDefine.GetRandomSupportDetailLog();
        }
        else
        {
            result = "Attached " + CommonDefine.GetRandomSupportLog() + " module to your ship!\n\n" + CommonDefine.GetRandomSupportDetailLog();
        }

        m_ResultText.text = result;
        m_ResultText.gameObject.SetActive(true);

        // Back in Wait, the player can now close the panel with ClosePanel.
        ChangeState(State.Wait);
    }

    #endregion

    #region State

    /// <summary>
    /// The nested states have empty bodies and serve only as markers for IsCurrentState.
    /// </summary>
    public class StateRandomSupportNone : State<UiRandomSupport>
    {
        public StateRandomSupportNone(UiRandomSupport owner) : base(owner)
        {
        }

        public override void Enter() { }
        public override void Execute()
        {
        }
        public override void Exit()
        {
        }
    }

    public class StateRandomSupportWait : State<UiRandomSupport>
    {
        public StateRandomSupportWait(UiRandomSupport owner) : base(owner)
        {
        }

        public override void Enter() { }
        public override void Execute()
        {
        }
        public override void Exit()
        {
        }
    }

    public class StateRandomSupportWatching : State<UiRandomSupport>
    {
        public StateRandomSupportWatching(UiRandomSupport owner) : base(owner)
        {
        }

        public override void Enter() { }
        public override void Execute()
        {
        }
        public override void Exit()
        {
        }
    }

    #endregion
}
