/*
 * Draws a wire sphere of configurable size and colour at this object's position in the Scene view,
 * as an editor marker.
 */
using UnityEngine;

/// <summary>
/// 目印にしたいオブジェクトに付けるスクリプト
///インスペクターからお好きな大きさと色に設定できる
/// </summary>
public class ModelCenterGizmo : MonoBehaviour
{
    public float gizmoSize = 0.3f;
    public Color gizmoColor = Color.yellow;

    void OnDrawGizmos()
    {
        Gizmos.color = gizmoColor;
        Gizmos.DrawWireSphere( transform.position, gizmoSize );
    }
}
