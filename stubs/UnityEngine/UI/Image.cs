// Stand-in for the Unity engine: UnityEngine.UI.Image (holds its sprite and fill amount).
namespace UnityEngine.UI
{
	public class Image : Graphic
	{
		[field: SerializeField] public Sprite sprite { get; set; }

		[SerializeField] float m_FillAmount = 1f;

		public float fillAmount
		{
			get { return m_FillAmount; }
			set { m_FillAmount = Mathf.Clamp01(value); }
		}
	}
}
