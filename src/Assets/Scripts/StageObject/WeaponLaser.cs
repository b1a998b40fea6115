/*
 * Fires a looping laser beam after a random start delay of up to 0.5 seconds. Each cycle plays the
 * shot sound if the player is within CommonDefine.BULLET_KILL_DISTANCE, stretches the beam out,
 * holds it, retracts it, then waits m_Interval. Beam length is the configured distance scaled by
 * GetValue02, once, in Start.
 */
using UnityEngine;
using DG.Tweening;

#region Description レーザー
public class WeaponLaser : MonoBehaviour
{
    [SerializeField] float m_Interval = 3.0f;
    [SerializeField] Transform m_LaserTransf;
    [SerializeField] float m_TimeAttack = 1.0f;
    [SerializeField] float m_Distance = 30.0f;

    Transform m_ThisTransf;

    void Start()
    {
        // フィールドパラメータ取得
        m_ThisTransf = transform;
        float _value = MainManager.I.GetValue02(WEAPON_TYPE.Laser);
        m_Distance *= _value;

        // The random delay keeps several lasers from firing in step; SetLink ends the tween along
        // with the GameObject.
        DOVirtual.DelayedCall(UnityEngine.Random.Range(0.0f, 0.5f), () => {
            ShotCycle();
        }).SetLink(gameObject);
    }

   void ShotCycle()
   {
        DOTween.Sequence()
            .AppendCallback(() =>
            {
                // 音
                float _distanceSound = Vector2.Distance(m_ThisTransf.position, PlayerControler.I.GetPlayerTransf.position);
                if (_distanceSound < CommonDefine.BULLET_KILL_DISTANCE) {
                    MainManager.I.PlayShotSound(WEAPON_TYPE.Laser);
                }
            })
            .Append(m_LaserTransf.DOScaleY(m_Distance, 0.3f))
            .SetEase(Ease.Linear)
            .Join(m_LaserTransf.DOLocalMoveY(m_Distance / 2 + 1, 0.3f))
            .SetEase(Ease.Linear)
            .AppendInterval(m_TimeAttack)
            .Append(m_LaserTransf.DOScaleY(0.0f, 0.2f))
            .SetEase(Ease.Linear)
            .Join(m_LaserTransf.DOLocalMoveY(m_Distance + 1, 0.2f))
            .SetEase(Ease.Linear)
            .AppendInterval(m_Interval)
            .SetLoops(-1)
            .SetLink(gameObject);
    }
}
#endregion
