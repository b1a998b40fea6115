/*
 * Cycles the sibling Text through colours by advancing a hue angle in unscaled time, then mapping
 * it to RGB with three cosines set 120 degrees apart.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 有効な間、同じオブジェクトのTextの色を虹色に回す
/// </summary>
public class RainbowText : MonoBehaviour
{
    //色が一周する秒数
    [SerializeField]
    private float m_CycleTime = 1f;

    private Text m_Text = null;

    //色相（度）
    private float m_Hue = 0f;

    void Update()
    {
        if (m_Text == null)
        {
            m_Text = GetComponent<Text>();
        }

        m_Hue += Time.unscaledDeltaTime * 360f / m_CycleTime;
        if (m_Hue >= 360f)
        {
            m_Hue -= 360f;
        }

        // At a hue of 0 this gives (1, 0.25, 0.25). Each channel stays within 0..1.
        m_Text.color = new Color(
            0.5f + 0.5f * Mathf.Cos(m_Hue * Mathf.Deg2Rad),
            0.5f + 0.5f * Mathf.Cos((m_Hue - 120f) * Mathf.Deg2Rad),
            0.5f + 0.5f * Mathf.Cos((m_Hue + 120f) * Mathf.Deg2Rad));
    }
}
