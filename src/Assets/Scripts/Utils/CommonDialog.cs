/*
 * Shows queued messages one at a time in a single Text. AddText puts each text and its display
 * time into two parallel queues, and ShowNext always dequeues from both together so they stay
 * paired. Update counts the remaining time down in unscaled time and calls ShowNext when it runs
 * out. A positive m_Timer means a message is on screen; zero or less means idle and hidden.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 共通のメッセージ表示
/// 追加した順に、指定秒数ずつ表示する（タイムスケール0でも進む）
/// 常駐オブジェクトに置く
/// </summary>
public class CommonDialog : MonoBehaviour
{
    public static CommonDialog I { get; private set; }

    //メッセージを表示するText（子オブジェクトに置き、表示の有無はそのオブジェクトのActiveで切り替える）
    [SerializeField]
    private Text m_DialogText = null;

    //待っているメッセージ
    private Queue<string> m_TextQueue = new Queue<string>();
    private Queue<float> m_TimeQueue = new Queue<float>();

    //今のメッセージの残り時間
    private float m_Timer = 0f;

    void Awake()
    {
        if (I != null)
        {
            // Destroy(this) removes only the duplicate component; its GameObject and the first
            // instance stay.
            Destroy(this);
            return;
        }

        I = this;
    }

    void Start()
    {
        // This hides the text only when nothing is showing yet. An AddText made earlier, such as
        // from another object's Awake, has already set m_Timer and keeps its message visible.
        if (m_Timer <= 0f)
        {
            m_DialogText.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// メッセージを追加
    /// </summary>
    public void AddText(string _text, float _time = 3f)
    {
        Debug.Log(_text);

        m_TextQueue.Enqueue(_text);
        m_TimeQueue.Enqueue(_time);

        // A message queued with a time of 0 or less is shown but never counted down, because
        // Update skips a non-positive timer. It stays until the next AddText replaces it.
        if (m_Timer <= 0f)
        {
            ShowNext();
        }
    }

    void Update()
    {
        if (m_Timer <= 0f)
        {
            return;
        }

        m_Timer -= Time.unscaledDeltaTime;
        if (m_Timer <= 0f)
        {
            ShowNext();
        }
    }

    // 次のメッセージを表示（無ければ消す）
    private void ShowNext()
    {
        if (m_TextQueue.Count <= 0)
        {
            m_Timer = 0f;
            m_DialogText.gameObject.SetActive(false);
            return;
        }

        m_DialogText.text = m_TextQueue.Dequeue();
        m_Timer = m_TimeQueue.Dequeue();
        m_DialogText.gameObject.SetActive(true);
    }
}
