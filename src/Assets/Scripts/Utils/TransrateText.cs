/*
 * Picks the Japanese or English string once in Start, by asking GameArchive for the region, and
 * writes it into the Text on the same object.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 地域に合わせて、同じオブジェクトのTextを日本語か英語にする
/// コードで文字を書きたい時はこのコンポーネントを無効にする
/// </summary>
public class TransrateText : MonoBehaviour
{
    //日本語
    [SerializeField]
    private string m_JapaneseText = string.Empty;

    //英語
    [SerializeField]
    private string m_EnglishText = string.Empty;

    void Start()
    {
        Text text = GetComponent<Text>();

        if (GameArchive.I.RegionIsJapan())
        {
            text.text = m_JapaneseText;
        }
        else
        {
            text.text = m_EnglishText;
        }
    }
}
