/*
 * Lets an animation event play a serialized ParticleSystem through PlayOneShotEffect, and does
 * nothing when none is assigned.
 */
using UnityEngine;

// アニメーションから鳴らしたいパーティクルを生成するスクリプト
public class AnimEventPlayOneShot : MonoBehaviour
{
    // パーティクルのプレファブ
    [SerializeField]
    private ParticleSystem m_Effect = null;

    // エフェクトを出す関数
    public void PlayOneShotEffect()
    {
        if (m_Effect)
        {
            m_Effect.Play();
        }
    }
}
