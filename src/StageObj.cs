/*
 * At start, replaces the default hit points with the durability value scaled by the stage's enemy
 * HP rate, truncated to an integer.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class StageObj : MonoBehaviour
{
	public WALL_DURABILITY m_Durability;
	public	bool	m_IsAsteroid;
	
	public int m_Hp = 300;
	
	void Start()
	{
		m_Hp = (int)(CommonDefine.GetWallDurability(m_Durability) * StageMgr.I.EnemyHpRate);
	}
}
