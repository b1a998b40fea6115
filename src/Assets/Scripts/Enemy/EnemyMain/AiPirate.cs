/*
 * Drives a pirate enemy that flees from the enemy target, drifts off its course and warps away
 * after a set time. Start spawns a weapon sensor under a shared voyage parent and points it at
 * this object. OnEnable starts a coroutine that periodically re-rolls a heading offset. Each
 * Update re-aims, then, if movement is allowed, advances the escape timer and widens the trail.
 * When the timer runs out it boosts speed and destroys the enemy two seconds later. Death removes
 * the sensor, which lives outside this object's hierarchy.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class AiPirate : MonoBehaviour
{
    [SerializeField]
    private float m_MoveSpeed = 10.0f;
    [SerializeField]
    private Transform m_MyTransf;
    [SerializeField]
    private TrailRenderer m_Trail;

    private EnemyCommonParam m_Param;
    private GameObject m_WeaponSensor;
    /// <summary>
    /// Grows by world speed per frame. Once it exceeds the escape time the escape branch is never
    /// entered again, so the boost and destruction are scheduled only once.
    /// </summary>
    private float m_EscapeTimer = 0;
    private float m_RotaOffset = 0;
    private float m_TimeUpdateOffset = 5.0f;

    void Start ()
    {
        m_EscapeTimer = 0;

        m_WeaponSensor = GameObject.Instantiate(MainBinder.I.m_WeaponSensorPrefab, MainBinder.I.m_VoyageSensorTransf, false);
        WeaponSensorEffect eff = m_WeaponSensor.GetComponent<WeaponSensorEffect>();
        eff.SetSensor(this.transform, Color.magenta, 20);
	}

    void OnEnable()
    {
        StartCoroutine(UpdateOffset());
    }

    void Update()
    {
        SetTargetPos();

        if (m_Param == null) { m_Param = this.GetComponent<EnemyCommonParam>(); }
        if (m_Param)
        {
            if (!m_Param.m_CanMove) { return; }
        }

        if (m_EscapeTimer <= CommonDefine.VOYAGE_PIRATE_ESCAPE_TIME)
        {
            m_EscapeTimer += SelnobexTime.GetWorldSpeed();

            float size = m_EscapeTimer / CommonDefine.VOYAGE_PIRATE_ESCAPE_TIME;
            // Width rises linearly from 0.5 to 3.5; at half the escape time it is 0.5 + 0.5 * 3 =
            // 2.0.
            m_Trail.widthMultiplier = 0.5f + (size * 3);

            if (m_EscapeTimer > CommonDefine.VOYAGE_PIRATE_ESCAPE_TIME)
            {
                // ワープ音
                if (PlayerControler.I.DistancePlayer(m_MyTransf) < 40.0f)
                {
                    SoundMgr.I.PlaySe(SeType.PirateWarp);
                }

                m_MoveSpeed *= 10;

                // SetLink ties the tween to this object, so the tween is killed if the object is
                // destroyed first.
                DOVirtual.DelayedCall(2.0f, () =>
                {
                    if (m_WeaponSensor) { Destroy(m_WeaponSensor); }
                    GameObject.Destroy(this.gameObject);
                }).SetLink(gameObject);
            }
        }

        Vector3 vect = m_MyTransf.rotation * new Vector3(0, m_MoveSpeed, 0);
        m_MyTransf.position += vect * SelnobexTime.GetWorldSpeed();
    }

    /// <summary>
    /// 目標地点を設定
    /// </summary>
    private void SetTargetPos()
    {
        Vector2 vect = MainManager.I.EnemyTargetTransf.position - m_MyTransf.position;
        // Subtracting -90 adds 90 degrees, which turns the local up axis away from the target.
        // With the target straight to the right (0 degrees) the angle is 90 and up points left.
        // The offset bends this by up to 30 degrees either way.
        float ang = Mathf.Atan2(vect.y, vect.x) * Mathf.Rad2Deg - -90 + m_RotaOffset;
        m_MyTransf.localRotation = Quaternion.AngleAxis(ang, Vector3.forward);
    }

    private IEnumerator UpdateOffset()
    {
        while (true)
        {
            // The first re-roll comes after 5 seconds, then every 3 to 7 seconds.
            yield return new WaitForSeconds(m_TimeUpdateOffset);
            m_RotaOffset = UnityEngine.Random.Range(-30.0f, 30.0f);
            m_TimeUpdateOffset = UnityEngine.Random.Range(3.0f, 7.0f);
        }
    }

    // 壊された時
    public void Death()
    {
        // The sensor was instantiated under another parent, so it has to be destroyed separately.
        if (m_WeaponSensor) { Destroy(m_WeaponSensor); }
    }
}
