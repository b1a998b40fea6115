/*
 * On Start, aims this object's FollowPos, if it has one, at the player's transform.
 */
using UnityEngine;


// ドローンに設定しておいて追尾対象を用意するやつ
public class DroneFollow : MonoBehaviour
{
    void Start()
    {
        // 先に設定しちゃう
        // 自機追尾
        FollowPos _follow = GetComponent<FollowPos>();
        if (_follow)
        {
            _follow.m_TargetTransf = PlayerControler.I.GetPlayerTransf;
        }
    }
}
