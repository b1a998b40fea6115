/*
 * Shakes the object's position slightly in one-second shakes that repeat forever from start.
 */
using UnityEngine;
using DG.Tweening;

public class TerraShake : MonoBehaviour
{
	private Transform	m_Transf;

	
	void Start()
	{
		m_Transf = transform;
		
		m_Transf.DOShakePosition( 1f, 0.01f, 15 ).SetLoops(-1);   //	再生
	}
}
