/*
 * Fires a short-range burst every m_Interval seconds if the player is within
 * CommonDefine.BULLET_KILL_DISTANCE. A burst plays the effect and sound and enables the hit
 * collider for 0.1 seconds. Start sizes the effect by GetValue02.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

#region Description 貫通丸
public class WeaponShotGun : MonoBehaviour
{
    [SerializeField] ParticleSystem m_Effect;
    [SerializeField] Collider2D m_Coll;

    Transform m_Transf;

    [SerializeField] float m_Interval = 3.0f;

    Vector3 m_BaseSize = Vector3.zero;

    void Start()
    {
        m_Transf = transform;

        // The scale is applied to the stored base size, not on top of an already scaled one.
        if (m_BaseSize == Vector3.zero) {
            m_BaseSize = m_Effect.transform.localScale;
        }
        float _value = MainManager.I.GetValue02(WEAPON_TYPE.ShotGun);
        m_Effect.transform.localScale = m_BaseSize * _value;
    }

    private void OnEnable()
    {
        // Each enable starts a new cycle after a random 0 to 0.5 s delay, so weapons fire out of
        // step; Unity stops the coroutine on disable.
        DOVirtual.DelayedCall(UnityEngine.Random.Range(0.0f, 0.5f), () => {
            StartCoroutine(ShotCycle());
        }).SetUpdate(false);
    }

    IEnumerator ShotCycle()
    {
        while (true) {
            yield return new WaitForSeconds(m_Interval);

            float _distance = Vector2.Distance(m_Transf.position, PlayerControler.I.GetPlayerTransf.position);
            if (_distance < CommonDefine.BULLET_KILL_DISTANCE) {
                Shot();
            }
        }
    }

    void Shot()
    {
        // エフェクト＆ジェネレート
        m_Effect.Play();

        // 音
        MainManager.I.PlayShotSound(WEAPON_TYPE.ShotGun);

        // The collider stays on only 0.1 s, so a target is hit only during the burst.
        m_Coll.enabled = true;
        DOVirtual.DelayedCall(0.1f, () => {
            m_Coll.enabled = false;
        }).SetUpdate(false);
    }
}
#endregion
