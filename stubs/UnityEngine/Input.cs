// Stand-in for the Unity engine: Input touches (set by the start through Engine.SetTouches), Touch, TouchPhase.
namespace UnityEngine
{
	public static class Input
	{
		internal static Touch[] s_Touches = new Touch[0];
		public static int touchCount { get { return s_Touches.Length; } }
		public static Touch[] touches { get { return (Touch[])s_Touches.Clone(); } }
	}

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}
}
