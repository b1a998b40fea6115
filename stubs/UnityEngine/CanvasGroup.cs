// Stand-in for the Unity engine: CanvasGroup (alpha and input flags of a UI group; holders).
namespace UnityEngine
{
	public sealed class CanvasGroup : Behaviour
	{
		[SerializeField] float m_Alpha = 1f;

		public float alpha
		{
			get { return m_Alpha; }
			set { m_Alpha = Mathf.Clamp01(value); }
		}

		[field: SerializeField] public bool interactable { get; set; } = true;
	}
}
