// Stand-in for the Unity engine: UnityEngine.UI.Graphic (base of UI Text and Image; holds colour and raycast flag).
namespace UnityEngine.UI
{
	public abstract class Graphic : Behaviour
	{
		[field: SerializeField] public Color color { get; set; } = Color.white;
		[field: SerializeField] public bool raycastTarget { get; set; } = true;

		public RectTransform rectTransform
		{
			get { return transform as RectTransform ?? GetComponent<RectTransform>(); }
		}
	}
}
