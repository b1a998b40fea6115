/*
 * Places a mine that arms after one second, keeps its attack collider on for one more second, then
 * deactivates. OnEnable sizes the mine and starts the delayed chain. Bomb switches from the
 * prepare effect to the explosion. EndBomb turns the hitbox off before hiding the object.
 */
using UnityEngine;
using DG.Tweening;

public class BulletMine : MonoBehaviour
{
    [SerializeField]
    private Collider2D m_AttackColl;
    [SerializeField]
    private ParticleSystem m_PrepareEffect;
    [SerializeField]
    private ParticleSystem m_BombEffect;

    [SerializeField]
    private GameObject m_SpriteObj;
    private Vector3 m_BaseSize = Vector3.zero;

    void OnEnable ()
    {
        // The first enable caches the prefab scale, with zero marking it unset. Later scaling
        // starts from this base and never compounds: a base of 1 with a value of 1.5 always gives
        // 1.5.
        if(m_BaseSize == Vector3.zero)
        {
            m_BaseSize = this.transform.localScale;
        }

        this.transform.localScale = m_BaseSize * MainManager.I.GetValue02(WEAPON_TYPE.Mine);

        SoundMgr.I.PlaySe(SeType.SetBomb);
        m_AttackColl.enabled = false;
        m_SpriteObj.SetActive(true);

        m_PrepareEffect.Stop();
        m_PrepareEffect.Play();

        // 1秒後に起爆
        DOVirtual.DelayedCall(1.0f, () =>
        {
            // SetUpdate(false) keeps this delay on scaled game time.
            Bomb();
        }).SetUpdate(false);
    }

    /// <summary>
    /// 起爆
    /// </summary>
    private void Bomb()
    {
        // If the mine was deactivated during the delay, it neither explodes nor schedules its end.
        if (!this.gameObject.activeSelf) { return; }

        SoundMgr.I.PlaySe(SeType.ActivateBomb);
        m_SpriteObj.SetActive(false);
        m_AttackColl.enabled = true;

        m_PrepareEffect.Stop();
        m_BombEffect.Stop();
        m_BombEffect.Play();

        // 1秒後に消える
        DOVirtual.DelayedCall(1.0f, () =>
        {
            EndBomb();
        }).SetUpdate(false);
    }

    /// <summary>
    /// 爆撃終了
    /// </summary>
    private void EndBomb()
    {
        m_AttackColl.enabled = false;
        this.gameObject.SetActive(false);
    }
}
