/*
 * Forwards any 2D trigger entry to the linked stage bomb to activate it.
 */
using UnityEngine;

public class BombSwitch : MonoBehaviour
{
    [SerializeField]
    private StageBomb m_StageBomb;

    //トリガー
    void OnTriggerEnter2D()
    {
        m_StageBomb.RcvActivateBomb();
    }
}
