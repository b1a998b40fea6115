/*
 * At Start, insets this RectTransform from the screen edges on displays longer than 16:9, in
 * portrait or landscape.
 */
using UnityEngine;

/// <summary>
/// セーフエリアの画面で表示される範囲を設置するスクリプト
/// </summary>
public class SafeAreaAdjuster : MonoBehaviour
{
    void Start ()
    {
        // 縦画面
        if ( Screen.width < Screen.height )
        {
            // 16:9より縦長の場合
            if ( ( 1.0f * Screen.width / Screen.height ) < ( 9.0f / 16.01f ) )
            {
                RectTransform _rect = GetComponent<RectTransform>();
                _rect.offsetMin = new Vector2( 0.0f , 50.0f );
                _rect.offsetMax = new Vector2( 0.0f , -70.0f );
            }
        }
        // 横画面
        else
        {
            // 16:9より横長の場合
            if ( ( 1.0f * Screen.width / Screen.height ) > ( 16.01f / 9.0f ) )
            {
                RectTransform _rect = GetComponent<RectTransform>();
                _rect.offsetMin = new Vector2( 75.0f , 50.0f );
                _rect.offsetMax = new Vector2( -50.0f , 0.0f );
            }
        }
    }
}
