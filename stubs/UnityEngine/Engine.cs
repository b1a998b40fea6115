// Stand-in for the Unity engine: the hooks by which the start (host/) plays the engine's part.
using System;

namespace UnityEngine
{
	public static class Engine
	{
		// The builder that creates the objects of a scene when SceneManager loads it.
		public static void RegisterScene(string name, Action build) { Loop.RegisterScene(name, build); }

		// One frame of 1/60 s.
		public static void Step() { Loop.Frame(); }

		// Frames for that many seconds of unscaled time.
		public static void Run(float seconds)
		{
			int frames = (int)Math.Ceiling(seconds / Loop.Step - 1e-3);
			for (int i = 0; i < frames; i++) Loop.Frame();
		}

		// The fingers on the screen from now on (Input.touches), until the next call.
		public static void SetTouches(params Touch[] touches)
		{
			Input.s_Touches = touches == null ? new Touch[0] : (Touch[])touches.Clone();
		}

		// Destroys everything (kept objects too), forgets scenes, loop state, touches and the loaded PlayerPrefs; timeScale 1.
		public static void Reset() { Loop.Reset(); }
	}
}
