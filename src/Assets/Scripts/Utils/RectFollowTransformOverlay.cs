/*
 * Each Update, while m_Follow is set and a target exists, sets this UI element's anchoredPosition
 * to the target's screen-pixel position as seen by Camera.main.
 */
using UnityEngine;

/// <summary>
/// 指定したTransformの2DComponent(RectTransform)を追いかける(UI用)
/// </summary>
public class RectFollowTransformOverlay : SelnobexMonoBehaviour
{
    //自分のRectTransform
    [SerializeField]
    private RectTransform m_MyRect;

    //対象のTransform
    [SerializeField]
    private Transform m_TargetTransform;

    //追従するか
    public bool m_Follow;

    /// <summary>
    /// 対象のTransformが、スクリーン上でどこにいてるか取得
    /// </summary>
    public Vector3 CheckInUiPos()
    {
        // Camera.main is looked up on each call, and the returned point is in pixels from the
        // screen's bottom-left corner.
        return RectTransformUtility.WorldToScreenPoint( Camera.main, m_TargetTransform.position );
    }

    /// <summary>
    /// 対象のTransformを変える
    /// </summary>
    public void SetTarget( Transform _target )
    {
        m_TargetTransform = _target;
    }


    void Update()
    {
        if ( ( m_TargetTransform && m_Follow ) )
        {
            m_MyRect.anchoredPosition = CheckInUiPos();
        }
    }
}
