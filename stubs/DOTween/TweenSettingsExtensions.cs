// Stand-in for DOTween: the chained settings, callbacks and sequence building src uses, and Tween.Complete.
namespace DG.Tweening
{
	public static class TweenSettingsExtensions
	{
		public static T SetEase<T>(this T t, Ease ease) where T : Tween
		{
			t.ease = ease;
			return t;
		}

		// true: the tween runs on unscaled time (goes on while Time.timeScale is 0).
		public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
		{
			t.isIndependentUpdate = isIndependentUpdate;
			return t;
		}

		// -1: forever (each loop restarts from the start values).
		public static T SetLoops<T>(this T t, int loops) where T : Tween
		{
			t.loops = loops < 0 ? -1 : loops == 0 ? 1 : loops;
			return t;
		}

		public static T SetId<T>(this T t, string stringId) where T : Tween
		{
			t.id = stringId;
			return t;
		}

		// Kills the tween when that object is destroyed (DOTween's default LinkBehaviour.KillOnDestroy).
		public static T SetLink<T>(this T t, UnityEngine.GameObject gameObject) where T : Tween
		{
			t.link = gameObject;
			return t;
		}

		public static T OnStart<T>(this T t, TweenCallback action) where T : Tween
		{
			t.onStart = action;
			return t;
		}

		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
		{
			t.onComplete = action;
			return t;
		}

		public static Sequence Append(this Sequence s, Tween t)
		{
			// Not refused once the sequence has started or is nested, as DOTween refuses it.
			s.AddTween(t, false);
			return s;
		}

		// Starts t together with the tween appended last.
		public static Sequence Join(this Sequence s, Tween t)
		{
			s.AddTween(t, true);
			return s;
		}

		public static Sequence AppendInterval(this Sequence s, float interval)
		{
			s.AddInterval(interval);
			return s;
		}

		public static Sequence AppendCallback(this Sequence s, TweenCallback callback)
		{
			s.AddCallback(callback);
			return s;
		}
	}

	public static class TweenExtensions
	{
		public static void Complete(this Tween t)
		{
			t.DoComplete(false);
		}
	}
}
