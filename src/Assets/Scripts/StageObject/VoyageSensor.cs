/*
 * While enabled, repeats a pulse every two seconds. Each pulse plays the particle effect and grows
 * the circle sprite from 1.8 to 2.2 scale over one second, while fading it up to 0.3 alpha and
 * then back to zero.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

#region Description Global中はマグネット
public class VoyageSensor : MonoBehaviour
{
    ParticleSystem m_Effect;
    [SerializeField] SpriteRenderer m_CircleSpriteR;
    Transform m_CircleSpriteTransf;

    private void OnEnable()
    {
        if ((!m_CircleSpriteTransf)) {
            m_CircleSpriteTransf = m_CircleSpriteR.transform;
        }
        // Unity stops this coroutine when the object is disabled, so each enable starts a fresh
        // loop.
        StartCoroutine(EffectCycle());
    }

    IEnumerator EffectCycle()
    {
        while (true) {
            yield return new WaitForSeconds(2.0f);

            // The particle system is fetched on the first pulse and tinted once with the current
            // stage's player color.
            if (!m_Effect) {
                m_Effect = GetComponent<ParticleSystem>();
                var _main = m_Effect.main;
                _main.startColor = StageMgr.I.GetCurrentStageData.m_PlayerColor;
            }
            m_Effect.Play();
            m_CircleSpriteTransf.localScale = Vector3.one * 1.8f;
            m_CircleSpriteTransf.DOScale(2.2f, 1.0f);

            m_CircleSpriteR.DOFade(0.3f, 0.5f).OnComplete(() => {
                m_CircleSpriteR.DOFade(0.0f, 0.5f);
            });
        }

    }
}
#endregion
