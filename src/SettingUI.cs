/*
 * Runs the settings panel as a three-state machine: None while closed, Wait while the main panel
 * takes input, and Credit while the credit sub-panel is up. OpenSettingPanel refreshes the button
 * labels, snapshots the region and both user volumes, and enters Wait only once the dock fade-out
 * finishes; every button handler returns early outside Wait. CancelSetting restores the snapshot
 * volumes. CloseSettingPanel fades back, then either reloads the Dock scene, when quality was
 * toggled or the region differs from the snapshot, or returns DockFlow to Wait.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class SettingUI : StateObjectBase<SettingUI, SettingUI.State>
{
    public enum State
    {
        None,
        Wait,
        Credit
    }

    [SerializeField] private Transform m_MainPanel = null;
    [SerializeField] private Image m_CancelFilter = null;
    [SerializeField] public CanvasGroup m_MainPanelCanvas = null;

    [SerializeField] private Transform m_CreditPanel = null;
    [SerializeField] private CanvasGroup m_CreditCanvas = null;

    [SerializeField] private Slider m_BgmSlider = null;
    [SerializeField] private Slider m_SeSlider = null;

    [SerializeField] private Text m_FpsButtonText = null;
    [SerializeField] private Text m_QualityButtonText = null;
    [SerializeField] private Text m_LanguageButtonText = null;
    [SerializeField] private Text m_GameSpeedButton = null;

    /// <summary>画質を変更したかどうか</summary>
    private bool m_ChangeQuality = false;
    /// <summary>前の地域</summary>
    private REGION m_PreRegion;

    /// <summary>前のBGMボリューム</summary>
    private int m_PreBgmVol = 100;
    /// <summary>前のSEボリューム</summary>
    private int m_PreSeVol = 100;

    /// <summary>プロパティ</summary>
    public static SettingUI I { get; private set; } = null;

    private void Awake()
    {
        if (I != null)
        {
            Destroy(gameObject);
            return;
        }
        I = this;
    }


    private void Start()
    {
        // States are listed in the same order as the State enum values.
        stateList.Add(new StateSettingNone(this));
        stateList.Add(new StateSettingWait(this));
        stateList.Add(new StateSettingCredit(this));
        stateMachine = new StateMachine<SettingUI>();

        // Sliders run from 0 to 1 while SoundMgr stores 0 to 100, so a volume of 80 shows as 0.8.
        m_BgmSlider.value = SoundMgr.I.m_BgmUserVol / 100f;
        m_SeSlider.value = SoundMgr.I.m_SeUserVol / 100f;

        ChangeState(State.None);
    }

    #region ボタン式
    public void PushBgmType()
    {
    }

    private void SetBgmButtonText()
    {
    }

    /// <summary>
    /// BGMボリュームを変更
    /// </summary>
    public void ChangedBgmVolByUser()
    {
        if (!IsCurrentState(State.Wait)) { return; }

        // The cast truncates and the clamp keeps at least 1: a slider at 0.999 gives 99, and one
        // at 0.004 gives 0, which becomes 1.
        int vol = (int)(m_BgmSlider.value * 100);
        vol = Mathf.Clamp(vol, 1, 100);

        SoundMgr.I.ChangedBgmVolByUser(vol);
    }

    /// <summary>
    /// Fps切り替えボタン
    /// </summary>
    public void PushFpsButton()
    {
        if (!IsCurrentState(State.Wait)) { return; }

        SoundMgr.I.PlaySe(SeType.Button_Act, 1f, 1f);
        GameArchive.I.ChangeFPS();

        ChangeFpsButtonText();
    }

    /// <summary>
    /// The label is read back from GameArchive after the change, and any target other than FPS_60
    /// is labelled 30.
    /// </summary>
    private void ChangeFpsButtonText()
    {
        if (GameArchive.I.CurrentTargetFps == FRAMERATE.FPS_60)
        {
            m_FpsButtonText.text = "FPS : 60";
        }
        else
        {
            m_FpsButtonText.text = "FPS : 30";
        }
    }

    /// <summary>
    /// Qualityの切り替え
    /// </summary>
    public void PushQuality()
    {
        if (!IsCurrentState(State.Wait)) { return; }

        SoundMgr.I.PlaySe(SeType.Button_Act, 1f, 1f);
        // The flag flips on each press, so an even number of presses leaves it false and closing
        // will not reload the scene for quality.
        m_ChangeQuality = !m_ChangeQuality;
        GameArchive.I.ChangeQuality();

        ChangeQualityButtonText();
    }

    private void ChangeQualityButtonText()
    {
        if (GameArchive.I.CurrentQuality == QUALITY.High)
        {
            m_QualityButtonText.text = "Quality : High";
        }
        else
        {
            m_QualityButtonText.text = "Quality : Low";
        }
    }

    public void ChangeSppedSetting()
    {
        if (!IsCurrentState(State.Wait)) { return; }

        SoundMgr.I.PlaySe(SeType.Button_Act, 1f, 1f);

        GameArchive.I.ChangeGameSpeed();
        ChangeSpeedText();
    }

    private void ChangeSpeedText()
    {
        if (GameArchive.I.VisibleEffect)
        {
            // CurrentGameSpeedSetting is shown as a percentage: 1.5 becomes "GameSpeed : 150%".
            m_GameSpeedButton.text = "GameSpeed : " + (GameArchive.I.CurrentGameSpeedSetting * 100.0f).ToString("G7") + "%";
        }
        else
        {
            m_GameSpeedButton.text = "GameSpeed : " + (GameArchive.I.CurrentGameSpeedSetting * 100.0f).ToString("G7") + "%";
        }
    }

    /// <summary>
    /// ボタンで変更をよびだす
    /// </summary>
    public void PushedLanguageButton()
    {
        if (!IsCurrentState(State.Wait)) { return; }

        // The label is chosen after the change, from the region the archive now reports.
        GameArchive.I.ChangeLanguageSetting();

        if (GameArchive.I.RegionIsJapan())
        {
            m_LanguageButtonText.text = "Japanese";
        }
        else
        {
            m_LanguageButtonText.text = "English";
        }
        SoundMgr.I.PlaySe(SeType.Button_Act, 1f, 1f);
    }

    /// <summary>
    /// SEボリュームを変更
    /// </summary>
    public void ChangedSeVolByUser()
    {
        if (!IsCurrentState(State.Wait)) { return; }

        int vol = (int)(m_SeSlider.value * 100);

        SoundMgr.I.ChangedSeVolByUser(vol);
    }

    /// <summary>
    /// 作った人
    /// </summary>
    public void PushDeveloperButton()
    {
        string url = string.Empty;
        url = "http://play.google.com/store/apps/developer?id=Example.Developer";

        Application.OpenURL(url);
    }

    /// <summary>
    /// 設定した時の情報をセーブして閉じる
    /// </summary>
    public void SaveSettingData()
    {
        if (!IsCurrentState(State.Wait)) { return; }

        // Only sound settings are saved here; CloseSettingPanel then decides whether to reload the
        // scene.
        SoundMgr.I.SaveSoundSetting();
        CloseSettingPanel();
    }

    #endregion

    #region パネルの動き

    public void OpenSettingPanel()
    {
        // Opening works only from None, so a second open request while the panel is up or fading
        // is ignored.
        if (!IsCurrentState(State.None)) { return; }

        if (GameArchive.I.RegionIsJapan())
        {
            m_LanguageButtonText.text = "Japanese";
        }
        else
        {
            m_LanguageButtonText.text = "English";
        }

        ChangeFpsButtonText();
        ChangeQualityButtonText();
        ChangeSpeedText();

        SoundMgr.I.PlaySe(SeType.OpenPanel, 1f, 1f);

        // CloseSettingPanel compares against this snapshot and CancelSetting restores from it. No
        // setting can change before it is taken, because the buttons need Wait and Wait starts
        // after the fade.
        m_PreRegion = GameArchive.I.RegionCode;
        m_PreBgmVol = SoundMgr.I.m_BgmUserVol;
        m_PreSeVol = SoundMgr.I.m_SeUserVol;

        m_CancelFilter.enabled = true;
        m_CancelFilter.raycastTarget = true;
        m_MainPanel.localScale = Vector3.one;

        // The state becomes Wait only in the fade callback, so button presses during the fade-out
        // do nothing.
        DockFlow.I.m_DockPanelFade.FadeOut(0.8f, () =>
        {
            ChangeState(State.Wait);
        }, 0.5f);
    }

    public void CancelSetting()
    {
        if (!IsCurrentState(State.Wait)) { return; }

        // Both the slider positions and SoundMgr are reset to the snapshot; FPS, quality, speed
        // and language changes are not reverted here.
        m_BgmSlider.value = m_PreBgmVol / 100f;
        m_SeSlider.value = m_PreSeVol / 100f;
        SoundMgr.I.ChangedBgmVolByUser(m_PreBgmVol);
        SoundMgr.I.ChangedSeVolByUser(m_PreSeVol);

        SoundMgr.I.PlaySe(SeType.Button_Cancel, 1f, 1f);
        CloseSettingPanel();
    }

    public void CloseSettingPanel()
    {
        if (!IsCurrentState(State.Wait)) { return; }

        // Leaving Wait first makes any further close, cancel or save press during the fade-in
        // return early.
        ChangeState(State.None);
        SoundMgr.I.PlaySe(SeType.Button_Cancel, 1f, 1f);
        m_CancelFilter.raycastTarget = false;
        m_CancelFilter.enabled = false;

        DockFlow.I.m_DockPanelFade.FadeIn(0.5f, () =>
        {
            // The panel is hidden by scaling to zero, matching how OpenSettingPanel shows it with
            // scale one.
            m_MainPanel.localScale = Vector3.zero;

            // The region is compared against the snapshot, so if it ends where it started no
            // reload happens for it.
            if (m_ChangeQuality || (m_PreRegion != GameArchive.I.RegionCode))
            {
                GameArchive.I.SetResolution();
                SceneSelecter.I.ChangeScene(SCENE.Dock);
            }
            else
            {
                DockFlow.I.ChangeState(DockFlow.State.Wait);
            }
        });
    }

    public void OpenCredit()
    {
        if (!IsCurrentState(State.Wait)) { return; }

        SoundMgr.I.PlaySe(SeType.Button_Act, 1f, 1f);

        ChangeState(State.Credit);
        // SetUpdate with independent update makes these tweens ignore Unity's time scale, so they
        // still play while time is paused.
        m_MainPanelCanvas.DOFade(0.0f, 0.5f).SetUpdate(isIndependentUpdate: true);

        m_CreditCanvas.alpha = 0.0f;
        m_CreditPanel.gameObject.SetActive(true);

        // The panel starts stretched five times vertically and shrinks to normal height over 0.5
        // seconds while fading in.
        m_CreditPanel.localScale = new Vector2(1f, 5.0f);

        m_CreditCanvas.DOFade(1.0f, 0.5f).SetUpdate(isIndependentUpdate: true);
        m_CreditPanel.DOScaleY(1.0f, 0.5f).SetUpdate(isIndependentUpdate: true);
    }

    public void CloseCredit()
    {
        if (!IsCurrentState(State.Credit)) { return; }

        ChangeState(State.Wait);
        m_MainPanelCanvas.DOFade(1.0f, 0.5f).SetUpdate(isIndependentUpdate: true);

        m_CreditCanvas.DOFade(0.0f, 0.5f).SetUpdate(isIndependentUpdate: true);
        // The panel widens to five times its width while fading out, and is deactivated only when
        // that tween completes.
        m_CreditPanel.DOScaleX(5f, 0.5f).SetUpdate(isIndependentUpdate: true).OnComplete(() =>
        {
            m_CreditPanel.gameObject.SetActive(false);
        });
    }

    #endregion

}


#region StateDefine

/// <summary>
/// These states have empty Enter, Execute and Exit, so they act only as labels that the handlers
/// test with IsCurrentState.
/// </summary>
public class StateSettingNone : State<SettingUI>
{
    public StateSettingNone(SettingUI owner) : base(owner)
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

public class StateSettingWait : State<SettingUI>
{
    public StateSettingWait(SettingUI owner) : base(owner)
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

public class StateSettingCredit : State<SettingUI>
{
    public StateSettingCredit(SettingUI owner) : base(owner)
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
