/*
 * Provides debug controls for the dock. Opening the debug panel pauses time; the other handlers
 * add cash, wipe saved data and restart from GameStart, or hide the debug button.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class UiDockDebug : MonoBehaviour
{
    [SerializeField] private GameObject m_MainPanel = null;

    [SerializeField] private CanvasGroup m_DebugButtonCanves = null;

    public void SwitchDebugPanel()
    {
        if (m_MainPanel.activeSelf)
        {
            m_MainPanel.SetActive(false);
            SelnobexTime.SetTimeScale(1.0f);
        }
        else
        {
            m_MainPanel.SetActive(true);
            SelnobexTime.SetTimeScale(0.0f);
        }
    }

    public void DebugAddMoney()
    {
        GameArchive.I.GetLostCash(100000);
        DockFlow.I.UpdateCashText();
    }

    /// <summary>
    /// デバッグのためのデータ削除
    /// </summary>
    public void DebugDeleteData()
    {
        SoundMgr.I.StopBgm();
        LocalDataMgr.I.DeleteAllLocalData();

        PlayerPrefs.DeleteAll();
        // Prefs are reloaded after the wipe so GameArchive holds the emptied values.
        GameArchive.I.LoadPrefs();

        // Time scale is restored because an open panel had set it to 0.
        SelnobexTime.SetTimeScale(1.0f);

        SceneManager.LoadScene(CommonDefine.GetSceneString(SCENE.GameStart));
    }

    /// <summary>
    /// デバッグしないときにデバッグボタンを見えなくする（イラ付き防止）
    /// </summary>
    public void UnVisibleDebugButton()
    {
        // Only alpha changes, so the button stays clickable.
        m_DebugButtonCanves.alpha = 0.0f;
    }
}
