/*
 * Fires a bullet of the configured type on a fixed interval while the game is running. It fires
 * only when this object is within CommonDefine.BULLET_KILL_DISTANCE of the player. Start scales
 * the interval once, and Update adds the world speed to a timer each frame.
 */
using UnityEngine;

#region Description 武器が持ってるバレット
public class ShotBullet : MonoBehaviour
{
    Transform m_Transf;

    float m_Timer = 0.0f;

    [SerializeField] WEAPON_TYPE m_WeaponType;

    [SerializeField] Transform m_BulletSpawnPoint;
    [SerializeField] float m_Interval = 0.3f;

    [SerializeField] PLAYER_BULLET m_BulletType = PLAYER_BULLET.SingleShot;

    void Start()
    {
        m_Transf = transform;
        // Without an assigned spawn point, bullets start from this object's own position.
        if (!m_BulletSpawnPoint) {
            m_BulletSpawnPoint = m_Transf;
        }

        float _value = 1;
        switch (m_WeaponType) {
            case WEAPON_TYPE.SingleShot:
            case WEAPON_TYPE.DubbleShot:
            case WEAPON_TYPE.Penetrate:
                _value = MainManager.I.GetValue02(m_WeaponType);
                break;
        }
        // Only SingleShot, DubbleShot and Penetrate read GetValue02; other types keep 1, so their
        // interval is unchanged. A value of 2 turns 0.3 into 0.15.
        m_Interval /= _value;

        // 最初に少し待つ
        m_Timer = m_Interval - UnityEngine.Random.Range(0.0f, 0.5f);
    }

    void Update()
    {
        /// <summary>ゲーム中以外は更新停止</summary>
        if (!MainFlow.I.IsGaming) { return; }

        m_Timer += SelnobexTime.GetWorldSpeed();

        if (m_Timer > m_Interval) {

            float _distance = Vector2.Distance(m_Transf.position, PlayerControler.I.GetPlayerTransf.position);
            if (_distance < CommonDefine.BULLET_KILL_DISTANCE) {
                MainManager.I.ShotBullet(m_BulletType, m_BulletSpawnPoint.position, m_Transf.rotation);
                // Soud
                MainManager.I.PlayShotSound(m_WeaponType);
            }

            // The timer resets after every interval even when the player was too far away to fire.
            m_Timer = 0.0f;
        }
    }
}
#endregion
