// Stand-in for the Unity engine: Gizmos (editor drawing; nothing is drawn here).
namespace UnityEngine
{
	public static class Gizmos
	{
		public static Color color { get; set; } = Color.white;

		public static void DrawWireSphere(Vector3 center, float radius)
		{
		}
	}
}
