/*
 * Each LateUpdate, while m_Follow is set and a target Transform exists, places this UI element's
 * anchoredPosition over the target. It does so by passing the target's world position, the world
 * camera, the UI camera and the canvas to the inherited ConvertTransfToCameraRect.
 */
using UnityEngine;

/// <summary>
/// 指定したTransformの2DComponent(RectTransform)を追いかける(UI用)
/// </summary>
public class RectFollowTransform : SelnobexMonoBehaviour
{
    //自分のRectTransform
    [SerializeField]
    private RectTransform m_MyRect;

    //対象のTransform
    [SerializeField]
    private Transform m_TargetTransform;

    //対象の物理
    [SerializeField]
    private Rigidbody2D m_TargeRigid;

    //追従するか
    public bool m_Follow;

    [SerializeField]
    private Camera m_worldCamera;
    [SerializeField]
    private Camera m_UiCamera;
    [SerializeField]
    private RectTransform m_Canves;

    /// <summary>
    /// 対象のTransformが、UIカメラ内でどこにいてるか取得
    /// </summary>
    public Vector3 CheckInUiPos()
    {
        // An assigned Rigidbody2D takes priority over the Transform; its 2D position becomes a
        // Vector3 with z 0.
        if( !m_TargeRigid )
        {
            return ConvertTransfToCameraRect( m_TargetTransform.position, m_worldCamera, m_UiCamera, m_Canves );
        }
        else
        {
            return ConvertTransfToCameraRect( m_TargeRigid.position, m_worldCamera, m_UiCamera, m_Canves );
        }
    }

    /// <summary>
    /// 対象のTransformを変える
    /// </summary>
    public void SetTarget( Transform _target )
    {
        m_TargetTransform = _target;
        // Cleared so CheckInUiPos uses the new Transform rather than an old body.
        m_TargeRigid = null;
    }

    void LateUpdate()
    {
        if ( ( m_TargetTransform && m_Follow ) )
        {
            m_MyRect.anchoredPosition = CheckInUiPos();
        }
    }
}
