/*
 * Fires three bullets at once on a fixed interval while the game runs. The bullets leave from
 * three spawn points at +45, -45 and 180 degrees from the object's current Z rotation. Start
 * divides the interval by GetValue02.
 */
using UnityEngine;

#region Description 3WayShot
public class WeaponWay3 : MonoBehaviour
{
    Transform m_Transf;

    float m_Timer = 0.0f;

    [SerializeField] Transform[] m_BulletSpawnPoint;
    [SerializeField] float m_Interval = 0.3f;

    [SerializeField] PLAYER_BULLET m_BulletType = PLAYER_BULLET.SingleShot;

    /// <summary>
    /// Reused for each volley instead of creating new rotations.
    /// </summary>
    Quaternion[] _shotVect = new Quaternion[3];

    void Start()
    {
        // フィールドパラメータ取得
        float _value = MainManager.I.GetValue02(WEAPON_TYPE.Way3);
        m_Interval /= _value;

        m_Transf = transform;
        // 最初に少し待つ
        m_Timer = m_Interval - UnityEngine.Random.Range(0.0f, 0.5f);
    }

    void Update()
    {
        /// <summary>ゲーム中以外は更新停止</summary>
        if (!MainFlow.I.IsGaming) { return; }

        m_Timer += SelnobexTime.GetWorldSpeed();

        if (m_Timer > m_Interval) {
            m_Timer = 0.0f;

            // Facing 90 degrees gives volleys at 135, 45 and 270.
            float angle = m_Transf.rotation.eulerAngles.z;
            _shotVect[0] = Quaternion.Euler(0.0f, 0.0f, angle + 45.0f);
            _shotVect[1] = Quaternion.Euler(0.0f, 0.0f, angle - 45.0f);
            _shotVect[2] = Quaternion.Euler(0.0f, 0.0f, angle + 180.0f);


            // m_BulletSpawnPoint needs at least three entries; entry i pairs with direction i.
            // This weapon fires regardless of distance to the player.
            MainManager.I.ShotBullet(m_BulletType, m_BulletSpawnPoint[0].position, _shotVect[0]);
            MainManager.I.ShotBullet(m_BulletType, m_BulletSpawnPoint[1].position, _shotVect[1]);
            MainManager.I.ShotBullet(m_BulletType, m_BulletSpawnPoint[2].position, _shotVect[2]);
            // Soud
            MainManager.I.PlayShotSound(WEAPON_TYPE.Way3);
        }
    }
}
#endregion
