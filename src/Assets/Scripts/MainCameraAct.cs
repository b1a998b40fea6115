/*
 * Each frame after movement, tilts the camera toward a target by easing its rotation to an angle
 * derived from positions. Main mode uses the target's own position, and other modes use the offset
 * between the voyage target and the player.
 */
using UnityEngine;
using DG.Tweening;

public class MainCameraAct : MonoBehaviour
{
    [SerializeField] Transform m_CameraTransf;
    [SerializeField] Transform m_TargetTransf;
    [SerializeField] Transform m_TargetVoyageTransf;
    [SerializeField] float m_Rate = 1f;
    [SerializeField] float m_RateVoyage = 1f;


    void LateUpdate()
    {
        // Main以外ではプレイヤー位置を使って～ボス戦とか
        if (!GameArchive.I.IsModeMain)
        {
            // ボス戦はプレイヤーに少しひかれつつ、プレイヤーを追跡する
            Vector2 playerVec = m_TargetVoyageTransf.position - MainBinder.I.m_PlayerTransf.position;
            Vector3 rot = new Vector3(-playerVec.y * m_RateVoyage, playerVec.x * m_RateVoyage, 0);
            // Slerp clamps t at 1, so main mode's factor of 10 times world speed snaps fully once
            // world speed reaches 0.1, while this branch eases at 0.8 times world speed.
            m_CameraTransf.rotation = Quaternion.Slerp(m_CameraTransf.rotation, Quaternion.Euler(rot), 0.8f * SelnobexTime.GetWorldSpeed());
        }
        else
        {
            // radian値でプレイヤーの座標に視線の先が近づくようにする。
            // (y,x)にして逆にしないと意味不明になる。
            Vector3 rot = new Vector3(m_TargetTransf.position.y * m_Rate, -m_TargetTransf.position.x * m_Rate, 0);
            m_CameraTransf.rotation = Quaternion.Slerp(m_CameraTransf.rotation, Quaternion.Euler(rot), 10f * SelnobexTime.GetWorldSpeed());
        }
    }
}
