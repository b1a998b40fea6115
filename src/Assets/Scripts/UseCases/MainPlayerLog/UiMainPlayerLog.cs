/*
 * Shows a single log message that rises and then hides itself, with one instance reachable through
 * I.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UiMainPlayerLog : MonoBehaviour
{
	public static UiMainPlayerLog I { get; private set; }

	[SerializeField]
	Text m_LogText = null;

	[SerializeField]
	RectTransform m_TextRectTransf = null;

	void Awake()
	{
		if (I != null)
		{
			Destroy(gameObject);
			return;
		}
		I = this;
	}

	public void SetLog(string _log, float _time = 3.0f)
	{
		m_LogText.text = _log;

		// Killing the running tween lets a new message restart from y 80, so the previous tween's
		// completion cannot hide the new text.
		m_TextRectTransf.DOKill();
		m_TextRectTransf.anchoredPosition = new Vector2(0.0f, 80.0f);
		m_LogText.gameObject.SetActive(true);
		// SetUpdate(false) ties the rise to scaled time, so it pauses when the game's time scale
		// is zero.
		m_TextRectTransf.DOAnchorPosY(150.0f, _time)
			.SetUpdate(false)
			.SetEase(Ease.OutExpo)
			.OnComplete(() =>
			{
				m_LogText.gameObject.SetActive(false);
			});
	}
}
