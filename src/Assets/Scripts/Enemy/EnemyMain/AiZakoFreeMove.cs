/*
 * Moves an enemy diagonally and bounces it off the stage bounds, optionally speeding it up on
 * every bounce. Awake keeps the inspector speed, and each OnEnable restores it before picking one
 * of four diagonal directions at random. Update then translates the enemy. When it has crossed an
 * edge it is heading toward, Update flips one axis of the direction.
 */
using UnityEngine;

public class AiZakoFreeMove : MonoBehaviour
{
    [SerializeField]
    private float m_MoveSpeed = 5.0f;
    [SerializeField]
    private Transform m_MyTransf;
    [SerializeField]
    private bool m_BounceSpeedUp = false;

    private EnemyCommonParam m_Param;
    private Vector3 m_MoveVect = Vector3.zero;
    private float m_FirstMoveSpeed;

    void Awake ()
    {
        // Awake runs once, before the first OnEnable, so this holds the unmodified speed.
        m_FirstMoveSpeed = m_MoveSpeed;
    }

    // Use this for initialization (プールから出るたびに速度を戻し、向きを決め直す)
    void OnEnable ()
    {
        m_MoveSpeed = m_FirstMoveSpeed;
        int xVect = UnityEngine.Random.Range(0, 2);
        int yVect = UnityEngine.Random.Range(0, 2);
        // Maps the 0 or 1 roll to -1 or 1, giving one of the four diagonals.
        if (xVect == 0) { xVect = -1; }
        if (yVect == 0) { yVect = -1; }

        m_MoveVect = new Vector3(xVect, yVect, 0);
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (m_Param == null) { m_Param = this.GetComponent<EnemyCommonParam>(); }
        if (m_Param)
        {
            if (!m_Param.m_CanMove) { return; }
        }

        // Translate moves in local space, so the diagonal is relative to the enemy's own rotation.
        Vector3 vect = m_MoveVect * m_MoveSpeed * SelnobexTime.GetWorldSpeed();
        this.m_MyTransf.Translate(vect);

        // After a flip the method returns, so at most one axis is reversed per frame and a corner
        // takes two frames.
        if (m_MoveVect.x > 0)
        {
            if (this.m_MyTransf.position.x > StageMgr.I.StageMaxPos.x)
            {
                SpeedUp();
                m_MoveVect.x = -1;
                return;
            }
        }

        if (m_MoveVect.x < 0)
        {
            if (this.m_MyTransf.position.x < StageMgr.I.StageMinPos.x)
            {
                SpeedUp();
                m_MoveVect.x = 1;
                return;
            }
        }

        if (m_MoveVect.y > 0)
        {
            if (this.m_MyTransf.position.y > StageMgr.I.StageMaxPos.y)
            {
                SpeedUp();
                m_MoveVect.y = -1;
                return;
            }
        }

        if (m_MoveVect.y < 0)
        {
            if (this.m_MyTransf.position.y < StageMgr.I.StageMinPos.y)
            {
                SpeedUp();
                m_MoveVect.y = 1;
                return;
            }
        }
    }

    /// <summary>
    /// 速度上昇
    /// </summary>
    private void SpeedUp()
    {
        if (m_BounceSpeedUp)
        {
            // Adds a fixed 0.5 per bounce: starting at 5, three bounces give 6.5 until the next
            // enable resets it.
            m_MoveSpeed += 0.5f;
        }
    }
}
