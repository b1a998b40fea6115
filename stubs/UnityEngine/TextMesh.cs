// Stand-in for the Unity engine: TextMesh (3D text; holds its text and colour).
namespace UnityEngine
{
	public sealed class TextMesh : Component
	{
		[field: SerializeField] public string text { get; set; } = "";
		[field: SerializeField] public Color color { get; set; } = Color.white;
	}
}
