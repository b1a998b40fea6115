/*
 * Grows from zero to scale 250 over 12 seconds, then shrinks to zero in one second and destroys
 * itself.
 */
using UnityEngine;
using DG.Tweening;

public class Supernova : MonoBehaviour
{
	private Collider2D	m_Coll;

	void Start()
	{
		m_Coll = this.GetComponent<Collider2D>();

		transform.localScale = Vector3.zero;

		transform.DOScale(250.0f, 12.0f).OnComplete(()=>
		{
			transform.DOScale(0.0f, 1.0f).OnComplete(()=>
			{
				Destroy(gameObject);
			});
		});

		DOVirtual.DelayedCall(1.0f, ()=>
		{
			// Flips the collider on or off every second until the object is destroyed, so hits can
			// land only on alternate seconds.
			m_Coll.enabled = !m_Coll.enabled;
		}).SetLoops(-1).SetLink(gameObject);
	}
}
