/*
 * Indicator that keeps turning to face the transform given to SetSensor and is tinted with the
 * given color. A nonzero offset narrows the particle emission to an arc of that size, centered on
 * the 90 degree base angle.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 機能インジケータ
/// </summary>
public class WeaponSensorEffect : MonoBehaviour
{
    Transform m_Transf;
    [SerializeField] Transform m_TargetTransf;
    [SerializeField] ParticleSystem m_Effect;

    float m_BaseParticleAngle = 90.0f;

    public void SetSensor(Transform _target, Color _effectColor, float _offset = 0.0f)
    {
        m_Transf = transform;
        m_TargetTransf = _target;

        m_Effect.startColor = _effectColor;

        // For an offset of 60, the arc is 60 and the shape rotation is 90 - 30 = 60.
        if (_offset != 0.0f) {
            var _shape = m_Effect.shape;
            _shape.arc = _offset;
            _shape.rotation = new Vector3(0, 0, m_BaseParticleAngle - (_offset / 2f));
        }
    }

    void Update()
    {
        // Nothing happens until SetSensor has run, because m_Transf is assigned only there.
        if(m_TargetTransf && m_Transf) {
            // Point towards the target
            var dir = m_TargetTransf.position - m_Transf.position;
            // Atan2 measures from +X; subtracting 90 points the object's up axis at the target.
            float angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg - 90f;
            m_Transf.localRotation = Quaternion.AngleAxis(angle, Vector3.forward);
        }
    }
}
