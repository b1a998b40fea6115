/*
 * Every m_TimeUpdateCount seconds, writes the truncated frame rate of one frame into a Text on the
 * same GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class FpsCounter : MonoBehaviour
{
    private Text m_FpsText;

    private float m_Timer; //更新を止めるタイマー
    [SerializeField]
    private float m_TimeUpdateCount = 1f; //fps更新までの時間

    void Start()
    {
        //テキストコンポーネントを格納
        m_FpsText = GetComponent<Text>();

        //加算を止める
        m_Timer = m_TimeUpdateCount;
    }

    void Update()
    {
        //１秒経ったら
        if (m_Timer > 0f)
        {
            // If no Text was found, the timer drops below zero and is never reset, so the outer
            // check stops all further updates; a setting of zero or less does the same from the
            // start.
            m_Timer -= Time.deltaTime;

            //１秒経ったら表示更新
            if (m_Timer <= 0 && m_FpsText)
            {
                //フレームの小数点以下を切り捨てる
                float fpsCount = 1 / Time.deltaTime;
                // Uses only the current frame's delta, not an average: 0.0167 s gives 59.88, which
                // is shown as 59.
                fpsCount = Mathf.Floor(fpsCount);

                //描画
                m_FpsText.text = fpsCount.ToString();

                //加算をリセットｗ
                m_Timer = m_TimeUpdateCount;
            }
        }
    }
}
