// Stand-in for the Unity engine: UnityEngine.UI.Text (holds its string).
namespace UnityEngine.UI
{
	public class Text : Graphic
	{
		[field: SerializeField] public string text { get; set; } = "";
	}
}
