/*
 * Moves an enemy in a straight line along one axis and turns it back at the stage bounds. OnEnable
 * picks the starting direction: in voyage mode it is random among the four axis directions,
 * otherwise it points inward from whichever stage edge the enemy starts on. Update then translates
 * the enemy each frame by speed times world speed and reverses the direction once it has crossed
 * an edge while still heading outward.
 */
using UnityEngine;

public class AiLineMove : MonoBehaviour
{
    [SerializeField]
    private float m_MoveSpeed = 10.0f;

    private Transform m_Transf;
    private EnemyCommonParam m_Param;
    /// <summary>
    /// Once assigned, this is one of the four unit axis vectors; it stays zero until a direction is
    /// set.
    /// </summary>
    private Vector2 m_MoveVect = new Vector2();
    
	void OnEnable()
	{
        if (GameArchive.I.IsModeVoyage)
        {
            int randVect = UnityEngine.Random.Range(0, 4);
            switch (randVect)
            {
                case 0:
                    m_MoveVect = new Vector2(1, 0);
                    break;

                case 1:
                    m_MoveVect = new Vector2(-1, 0);
                    break;

                case 2:
                    m_MoveVect = new Vector2(0, 1);
                    break;

                case 3:
                    m_MoveVect = new Vector2(0, -1);
                    break;
            }
        }

        else
        {
            // OnEnable runs before Start on the first activation, so the transform is cached here
            // rather than waiting for Start.
            if (!m_Transf) { m_Transf = this.transform; }

            // The checks run in order and the first matching edge wins; if the enemy is inside all
            // four bounds, the previous direction is kept.
            if (m_Transf.position.x <= StageMgr.I.StageMinPos.x)
            {
                m_MoveVect = new Vector2(1, 0);
            }
            else if (m_Transf.position.x >= StageMgr.I.StageMaxPos.x)
            {
                m_MoveVect = new Vector2(-1, 0);
            }
            else if (m_Transf.position.y <= StageMgr.I.StageMinPos.y)
            {
                m_MoveVect = new Vector2(0, 1);
            }
            else if (m_Transf.position.y >= StageMgr.I.StageMaxPos.y)
            {
                m_MoveVect = new Vector2(0, -1);
            }
        }
	}

	// Use this for initialization
	void Start ()
	{
        m_Transf = this.transform;
	}
	
	// Update is called once per frame
	void Update ()
	{
        // The parameter component is looked up lazily, and without one the enemy always moves.
        if (m_Param == null) { m_Param = this.GetComponent<EnemyCommonParam>(); }
        if (m_Param)
        {
            if (!m_Param.m_CanMove) { return; }
        }

        Vector3 vect = m_MoveVect * m_MoveSpeed * SelnobexTime.GetWorldSpeed();
        m_Transf.Translate(vect);

        // Each flip also requires travel toward that edge, so an enemy still outside after turning
        // is not flipped back. Example: moving (-1,0) past the minimum x becomes (1,0) and keeps
        // that until it passes the maximum x.
        if (m_Transf.position.x <= StageMgr.I.StageMinPos.x && m_MoveVect.x < 0)
        {
            m_MoveVect = new Vector2(1, 0);
        }
        else if (m_Transf.position.x >= StageMgr.I.StageMaxPos.x && m_MoveVect.x > 0)
        {
            m_MoveVect = new Vector2(-1, 0);
        }
        else if (m_Transf.position.y <= StageMgr.I.StageMinPos.y && m_MoveVect.y < 0)
        {
            m_MoveVect = new Vector2(0, 1);
        }
        else if (m_Transf.position.y >= StageMgr.I.StageMaxPos.y && m_MoveVect.y > 0)
        {
            m_MoveVect = new Vector2(0, -1);
        }
    }
}
