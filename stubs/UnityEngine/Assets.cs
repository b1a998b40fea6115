// Stand-in for the Unity engine: the asset types the code holds (Sprite, Material); blank placeholders carry only a name and values.
namespace UnityEngine
{
	public sealed class Sprite : Object
	{
	}

	public class Material : Object
	{
		public Color color { get; set; } = Color.white;
	}
}
