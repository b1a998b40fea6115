/*
 * Moves an enemy straight toward the enemy target each frame. While EnemyMgr.I.MoveRhythm is 1 it
 * instead moves sideways at 90° to that direction, keeping one randomly chosen side for the whole
 * stretch, and spins its sprite. Speeds are scaled by SelnobexTime.GetWorldSpeed(), and Translate
 * works in the transform's local axes.
 */
using System;
using UnityEngine;

public class AiComeEscape : MonoBehaviour 
{
    [SerializeField] private Transform m_MyTransf;
    [SerializeField] private Transform m_SpriteTransf;
    [SerializeField] private float m_MoveSpeed = 5f;
    EnemyCommonParam m_Param;
    /// <summary>
    /// 0 means no side is chosen; it is reset to 0 outside rhythm 1, so each new stretch picks a
    /// side again.
    /// </summary>
    float _awayZ; 
	void Update () 
    {
        // The component is looked up lazily; without one the enemy always moves.
        if(m_Param == null)
        {
            m_Param = GetComponent<EnemyCommonParam>();
        }
        if(m_Param)
        {
            if(!m_Param.m_CanMove)
            {
                return;
            }
        }

        Vector3 moveVec = MainManager.I.EnemyTargetTransf.position - m_MyTransf.position;
        moveVec = moveVec.normalized;
        if(EnemyMgr.I.MoveRhythm == 1)
        {
            if(_awayZ == 0f)
            {
                if(UnityEngine.Random.Range(0, 2) == 0)
                {
                    _awayZ = -90;
                }
                else
                {
                    _awayZ = 90;
                }
            }
            Vector2 wVec = Quaternion.Euler(0, 0, _awayZ) * moveVec;
            m_SpriteTransf.Rotate(0, 0, 720 * SelnobexTime.GetWorldSpeed());
            m_MyTransf.Translate(wVec * m_MoveSpeed * SelnobexTime.GetWorldSpeed());
        }
        else
        {
            m_MyTransf.Translate(moveVec * m_MoveSpeed * SelnobexTime.GetWorldSpeed());

            if(_awayZ != 0f)
            {
                _awayZ = 0f;
            }
        }
	}
}
