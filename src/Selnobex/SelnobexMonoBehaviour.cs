/*
 * Base class for components that place UI over world objects. It projects a world point to screen
 * pixels through the world camera, then into the canvas rectangle's local space through the UI
 * camera.
 */
using UnityEngine;

/// <summary>
/// 共通のMonoBehaviour
/// </summary>
public class SelnobexMonoBehaviour : MonoBehaviour
{
    /// <summary>
    /// ワールド座標を、UIカメラのキャンバス内のローカル座標に変換
    /// </summary>
    protected Vector3 ConvertTransfToCameraRect(Vector3 _worldPos, Camera _worldCamera, Camera _uiCamera, RectTransform _canvasRect)
    {
        Vector2 screenPos = RectTransformUtility.WorldToScreenPoint(_worldCamera, _worldPos);

        Vector2 localPos;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(_canvasRect, screenPos, _uiCamera, out localPos);

        // The Vector2 widens to a Vector3 with z set to 0.
        return localPos;
    }
}
