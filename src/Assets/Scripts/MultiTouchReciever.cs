/*
 * Routes up to two raw touches per frame to a left and a right TouchController, choosing the side
 * by which half of the screen a touch begins on. A touch that begins over a UI element is ignored.
 * Each side stores the finger id that claimed it, so that finger's later Moved and Ended or
 * Canceled phases reach the same controller. TouchCantOnOff suspends all routing and forgets both
 * finger ids, and the controllers get no release call when that happens.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
/// <summary>
/// 酔いどれエミとアピ リファクタリング
/// マルチタッチをハンドリングする
/// </summary>
public class MultiTouchReciever : MonoBehaviour
{
    /// <summary>
    /// 左スティック
    /// </summary>
    [SerializeField]
    TouchController m_LeftCont;

    /// <summary>
    /// 右スティック
    /// </summary>
    [SerializeField]
    TouchController m_RightCont;

    //タッチ不可かどうか
    bool m_CantTouch;

    /// <summary>
    /// -1 means the side is free. A finger id is stored when a touch claims the side and cleared
    /// when that touch ends or is canceled.
    /// </summary>
    int m_LeftTouchId = -1;
    int m_RightTouchId =-1;

    /// <summary>
    /// UIにタップしているか
    /// </summary>
    public static bool IsPointerOverUIObject(Vector2 screenPosition)
    {
        PointerEventData eventDataCurrentPosition = new PointerEventData(EventSystem.current);
        eventDataCurrentPosition.position = screenPosition;
        // A hit from any raycaster counts, so a touch over any UI raycast target is treated as UI.
        // The shared list is cleared after each call so results do not pile up.
        EventSystem.current.RaycastAll(eventDataCurrentPosition, raycastResults);
        bool res = raycastResults.Count > 0;
        raycastResults.Clear();
        return res;
    }
    /// <summary>
    /// Static buffer reused by every call of IsPointerOverUIObject, so no list is allocated per
    /// touch. It is shared by all instances.
    /// </summary>
    static List<RaycastResult> raycastResults = new List<RaycastResult>();

    /// <summary>
    /// タッチ可能かのOn/Off
    /// カットシーンで使う
    /// </summary>
    /// <param name="_cant"></param>
    public void TouchCantOnOff(bool _cant)
    {
        // Clearing the ids means fingers still down at that moment are no longer tracked, so their
        // later Moved or Ended phases are ignored.
        if (_cant)
        {
            m_CantTouch = true;
            m_LeftTouchId = -1;
            m_RightTouchId = -1;
        }
        else
        {
            m_CantTouch = false;
        }
    }

    void Update ()
    {

        if (m_CantTouch) { return;}//タッチ不可

        for (int i = 0; i < Input.touchCount; ++i)
        {
            // Only touches at index 0 and 1 are processed. Reaching a third touch ends the whole
            // loop for this frame.
            if (i > 1)
            {
                //swipeして他が重なった時用
              return;
            }


            Touch t = Input.touches[i];
            Vector2 pos = Input.touches[i].position;
            switch (t.phase)
            {
                    case TouchPhase.Began:
                    {
                        if (IsPointerOverUIObject(Input.touches[i].position)) { break; }
                        
                        // The screen half decides the side: on a screen 1920 wide, x 959 goes left
                        // and x 960 goes right.
                        if(pos.x < Screen.width/2)
                        {
                            // A second finger on a side that is already claimed is ignored, not
                            // handed over.
                            if (m_LeftTouchId != -1) { break; }
                            m_LeftTouchId = t.fingerId;
                            m_LeftCont.FirstTouchFromOther(pos);
                        }
                        else
                        {
                            if (m_RightTouchId != -1) { break; }
                            m_RightTouchId = t.fingerId;
                            m_RightCont.FirstTouchFromOther(pos);
                        }

                        break;

                    }
   
                case TouchPhase.Moved :
                {

                        // Touches that claimed no side, such as ones begun over UI, match neither
                        // id and are ignored.
                        if(t.fingerId == m_LeftTouchId)
                        {
                            m_LeftCont.HoldAndMoveFromOther(pos);
                        }
                        else if(t.fingerId == m_RightTouchId)
                        {
                            m_RightCont.HoldAndMoveFromOther(pos);
                        }
                    break;
                }

                case TouchPhase.Ended:
                case TouchPhase.Canceled:
                    {
                        // The controller gets the release position before the id is freed, and
                        // freeing the id lets a new touch claim the side again.
                        if (t.fingerId == m_LeftTouchId)
                        {
                            m_LeftCont.ReleaseTouchFromOther(pos);
                            m_LeftTouchId = -1;
                        }
                        else if (t.fingerId == m_RightTouchId)
                        {
                            m_RightCont.ReleaseTouchFromOther(pos);
                            m_RightTouchId = -1;
                        }

                    break;
                    }
                    
            }
        }
    }

}
