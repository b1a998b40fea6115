/*
 * Fires a UnityEvent once when a pointer stays pressed on this UI element for
 * CommonDefine.TIME_LONG_TAP_TRIGGER seconds. Pointer down starts a countdown, Update runs it
 * down, and releasing the pointer or leaving the element cancels it.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class LongTapReciever : MonoBehaviour, IPointerDownHandler, IPointerExitHandler, IPointerUpHandler
{
    [SerializeField]
    private UnityEngine.Events.UnityEvent m_LongTapEvent;

    //タップされたか
    private float m_timerTap;

    void Update ()
    {
        if ( m_timerTap > 0 )
        {
            // Unscaled time, so the countdown still runs when Time.timeScale is 0.
            m_timerTap -= Time.unscaledDeltaTime;
            if ( m_timerTap <= 0 )
            {
                m_LongTapEvent.Invoke();
            }
        }
    }

    public void OnPointerDown( PointerEventData eventData )
    {
        m_timerTap = CommonDefine.TIME_LONG_TAP_TRIGGER;
    }

    public void OnPointerExit( PointerEventData eventData )
    {
        m_timerTap = 0.0f;
    }

    public void OnPointerUp( PointerEventData eventData )
    {
        m_timerTap = 0.0f;
    }
}
