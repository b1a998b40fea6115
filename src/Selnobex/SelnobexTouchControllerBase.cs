/*
 * Turns screen positions forwarded by another object into a virtual stick. FirstTouchFromOther
 * records the anchor point, HoldAndMoveFromOther turns the offset from it into m_MoveX/m_MoveY,
 * and release zeroes them. Subclasses react by overriding OnMove and OnTouchOff.
 */
using UnityEngine;

/// <summary>
/// バーチャルスティックの基底クラス
/// MultiTouchRecieverからタッチを受け取り、最初に触った位置からのずれでスティックの向きを出す
/// </summary>
public class SelnobexTouchControllerBase : MonoBehaviour
{
    //スティックの半径（スクリーンのピクセル）
    [SerializeField]
    private float m_Radius = 100f;

    //スティックの入力（長さは1以下）
    protected float m_MoveX = 0f;
    protected float m_MoveY = 0f;

    //タッチ中かどうか
    private bool m_IsTouching = false;

    //最初に触った位置
    private Vector2 m_FirstPos = Vector2.zero;

    /// <summary>
    /// スティックを動かした時
    /// </summary>
    public virtual void OnMove()
    {
    }

    /// <summary>
    /// 指を離した時
    /// </summary>
    public virtual void OnTouchOff()
    {
    }

    /// <summary>
    /// 触り始め
    /// </summary>
    public void FirstTouchFromOther(Vector2 _screenPos)
    {
        m_IsTouching = true;
        m_FirstPos = _screenPos;
        m_MoveX = 0f;
        m_MoveY = 0f;
    }

    /// <summary>
    /// 触ったまま動かした
    /// </summary>
    public void HoldAndMoveFromOther(Vector2 _screenPos)
    {
        // Moves that arrive before a first touch, or after a release, are ignored.
        if (!m_IsTouching)
        {
            return;
        }

        // With a radius of 100, an offset of (50, 0) gives (0.5, 0). An offset of (300, 400) has a
        // length of 5 and is normalized to (0.6, 0.8).
        Vector2 vect = (_screenPos - m_FirstPos) / m_Radius;
        if (vect.magnitude > 1f)
        {
            vect = vect.normalized;
        }

        m_MoveX = vect.x;
        m_MoveY = vect.y;

        OnMove();
    }

    /// <summary>
    /// 指を離した
    /// </summary>
    public void ReleaseTouchFromOther(Vector2 _screenPos)
    {
        ReleaseTouch();
    }

    /// <summary>
    /// タッチを離す（外から強制的にも）
    /// </summary>
    public void ReleaseTouch()
    {
        m_IsTouching = false;
        m_MoveX = 0f;
        m_MoveY = 0f;

        // OnTouchOff runs even when no touch was active, for example on a forced ReleaseTouch.
        OnTouchOff();
    }
}
