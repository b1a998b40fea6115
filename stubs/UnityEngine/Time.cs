// Stand-in for the Unity engine: Time (a fixed frame of 1/60 s, scaled by timeScale).
namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get { return Loop.inFixedUpdate ? Loop.Step : Loop.Step * Loop.timeScale; } }
		public static float unscaledDeltaTime { get { return Loop.Step; } }

		public static float timeScale
		{
			get { return Loop.timeScale; }
			set { Loop.timeScale = value < 0f ? 0f : value; }
		}
	}
}
