// Stand-in for the Unity engine: Screen (a 720x1280 portrait phone screen; settable).
namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get; set; } = 720;
		public static int height { get; set; } = 1280;

		public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate)
		{
			Screen.width = width;
			Screen.height = height;
		}
	}
}
