/*
 * Steers an enemy straight toward the enemy target while movement is allowed. Once StartAct is
 * called, its body sways sideways and an effect plays. OnEnable recenters the body and stops both
 * the sway tween and the effect.
 */
using UnityEngine;
using DG.Tweening;

public class AiWarm : MonoBehaviour
{
    [SerializeField]
    private float m_MoveSpeed = 5.0f;
    [SerializeField]
    private Transform m_MyTransf;
    [SerializeField]
    private Transform m_BodyTrans;
    [SerializeField]
    private ParticleSystem m_Effect;

    private EnemyCommonParam m_Param;

    void Update()
    {
        if (m_Param == null) { m_Param = this.GetComponent<EnemyCommonParam>(); }
        if (m_Param)
        {
            if (!m_Param.m_CanMove) { return; }
        }

        // Aiming happens after the movement check, so the heading stays frozen while the enemy is
        // held.
        SetTargetPos();

        Vector3 vect = m_MyTransf.rotation * new Vector3(0, m_MoveSpeed, 0);
        m_MyTransf.position += vect * SelnobexTime.GetWorldSpeed();
    }

    void OnEnable()
    {
        m_Effect.Stop();
        // Killing the tweens here ends the endless sway chain started by StartAct.
        m_BodyTrans.DOKill();
        m_BodyTrans.localPosition = Vector2.zero;
    }

    /// <summary>
    /// 目標地点を設定
    /// </summary>
    private void SetTargetPos()
    {
        Vector2 vect = MainManager.I.EnemyTargetTransf.position - m_MyTransf.position;
        float ang = Mathf.Atan2(vect.y, vect.x) * Mathf.Rad2Deg - 90;
        m_MyTransf.localRotation = Quaternion.AngleAxis(ang, Vector3.forward);
    }

    /// <summary>
    /// 攻撃開始
    /// </summary>
    public void StartAct()
    {
        MoveBody();
        m_Effect.Play();
    }

    /// <summary>
    /// 本体を動かす
    /// </summary>
    private void MoveBody()
    {
        // Each step tweens the body's local x to a random point within 3 units over one second.
        // Its completion starts the next step, so the sway runs until the tweens are killed.
        float wave = UnityEngine.Random.Range(-3.0f, 3.0f);
        m_BodyTrans.DOLocalMoveX(wave, 1.0f).OnComplete(()=>
        {
            MoveBody();
        });
    }
}
