/*
 * Flies a rocket enemy straight along its local up axis and removes it once it passes a stage
 * edge. Its heading is set one of two ways. Either it is aimed once on enable at the world origin,
 * or it keeps tracking the enemy target while movement is blocked, which freezes that heading when
 * movement starts. Without a parameter component it never moves.
 */
using UnityEngine;

public class AiRocketMove : MonoBehaviour
{
    [SerializeField]
    private float m_MoveSpeed = 5.0f;
    [SerializeField]
    private bool m_TargetCenter = false;
    [SerializeField]
    private Transform m_MyTransf;

    private EnemyCommonParam m_Param;

	void OnEnable()
	{
        if (m_TargetCenter)
        {
            SetTargetCenter();
        }
	}

	void Update()
	{
        if (m_Param == null) { m_Param = this.GetComponent<EnemyCommonParam>(); }
        if (m_Param)
        {
            // While held, a rocket not aimed at the center keeps turning toward the target, so it
            // launches along the last aimed line.
            if (!m_Param.m_CanMove)
            {
                if (!m_TargetCenter)
                {
                    SetTargetPos();
                }

                return;
            }
        }
        else
        {
            return;
        }

        // Local up rotated into world space gives the velocity; at angle 0 the rocket moves
        // straight up by speed times world speed.
        Vector3 vect = m_MyTransf.rotation * new Vector3(0, m_MoveSpeed, 0);
        m_MyTransf.position += vect * SelnobexTime.GetWorldSpeed();

        // 画面端を超えたら削除
        if (vect.x > 0)
        {
            if (this.m_MyTransf.position.x > StageMgr.I.StageMaxPos.x)
            {
                WallDeath();
                return;
            }
        }

        if (vect.x < 0)
        {
            if (this.m_MyTransf.position.x < StageMgr.I.StageMinPos.x)
            {
                WallDeath();
                return;
            }
        }

        if (vect.y > 0)
        {
            if (this.m_MyTransf.position.y > StageMgr.I.StageMaxPos.y)
            {
                WallDeath();
                return;
            }
        }

        if (vect.y < 0)
        {
            if (this.m_MyTransf.position.y < StageMgr.I.StageMinPos.y)
            {
                WallDeath();
                return;
            }
        }
    }

    /// <summary>
    /// 壁にぶつかって死亡
    /// </summary>
    private void WallDeath()
    {
        // Plays the death effect at the current position and deactivates the object rather than
        // destroying it.
        EffectMgr.I.PlayEffectEnemyDeath(EnemyNo.Rocket, transform.position);
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// 目標地点を設定
    /// </summary>
    private void SetTargetPos()
    {
        Vector2 vect = MainManager.I.EnemyTargetTransf.position - m_MyTransf.position;
        // Subtracting 90 aligns local up with the target direction: a target straight above gives
        // 90 from Atan2 and an angle of 0.
        float ang = Mathf.Atan2(vect.y, vect.x) * Mathf.Rad2Deg - 90;
        m_MyTransf.localRotation = Quaternion.AngleAxis(ang, Vector3.forward);
    }

    /// <summary>
    /// 目標地点を設定
    /// </summary>
    private void SetTargetCenter()
    {
        // Aims at the world origin instead of the target.
        Vector2 vect = Vector2.zero - (Vector2)m_MyTransf.position;
        float ang = Mathf.Atan2(vect.y, vect.x) * Mathf.Rad2Deg - 90;
        m_MyTransf.localRotation = Quaternion.AngleAxis(ang, Vector3.forward);
    }
}
