// Stand-in for DOTween: the DOTween and DOVirtual statics, and the kept hidden object whose Update plays every live tween.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public static class DOTween
	{
		static readonly List<Tween> s_Tweens = new List<Tween>();
		static DOTweenComponent s_Component;

		public static void Init()
		{
			EnsureComponent();
		}

		public static Sequence Sequence()
		{
			return new Sequence();
		}

		public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
		{
			float from = 0f;
			return new Tweener(null, duration, () => from = getter(), p => setter(TweenMath.Lerp(from, endValue, p)));
		}

		public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
		{
			int from = 0;
			return new Tweener(null, duration, () => from = getter(), p => setter(p == 1f ? endValue : (int)Math.Round(from + (endValue - from) * (double)p)));
		}

		// Kills the tweens whose id equals targetOrId or whose target is targetOrId.
		public static int Kill(object targetOrId, bool complete = false)
		{
			return KillWhere(t => (t.id != null && t.id.Equals(targetOrId)) || (t.target != null && ReferenceEquals(t.target, targetOrId)), complete);
		}

		internal static int KillTarget(object target, bool complete)
		{
			return KillWhere(t => ReferenceEquals(t.target, target), complete);
		}

		internal static int CompleteTarget(object target)
		{
			int n = 0;
			foreach (Tween t in s_Tweens.ToArray())
			{
				if (t.active && ReferenceEquals(t.target, target) && t.DoComplete(false)) n++;
			}
			return n;
		}

		static int KillWhere(Predicate<Tween> match, bool complete)
		{
			int n = 0;
			foreach (Tween t in s_Tweens.ToArray())
			{
				if (!t.active || !match(t)) continue;
				if (complete) t.DoComplete(false);
				t.active = false;
				n++;
			}
			return n;
		}

		internal static void Add(Tween t)
		{
			EnsureComponent();
			s_Tweens.Add(t);
		}

		internal static void Remove(Tween t)
		{
			s_Tweens.Remove(t);
		}

		// The kept object is made on the first tween; if the engine has destroyed it (a reset), a new one is made
		// and the tweens of the old world are dropped.
		static void EnsureComponent()
		{
			if (s_Component != null) return;
			s_Tweens.Clear();
			GameObject go = new GameObject("[DOTween]");
			UnityEngine.Object.DontDestroyOnLoad(go);
			s_Component = go.AddComponent<DOTweenComponent>();
		}

		internal static void Tick(float scaledDeltaTime, float unscaledDeltaTime)
		{
			s_Tweens.RemoveAll(t => !t.active);
			foreach (Tween t in s_Tweens.ToArray())
			{
				if (!t.active || t.isSequenced) continue;
				try
				{
					t.Step(t.isIndependentUpdate ? unscaledDeltaTime : scaledDeltaTime);
				}
				catch (Exception e)
				{
					// Safe mode: a tween whose setter throws is killed, the others go on.
					t.active = false;
					UnityEngine.Debug.LogError("DOTween: tween killed: " + e);
				}
			}
		}
	}

	internal sealed class DOTweenComponent : MonoBehaviour
	{
		void Update()
		{
			DOTween.Tick(Time.deltaTime, Time.unscaledDeltaTime);
		}
	}

	public static class DOVirtual
	{
		// The callback runs at the end of each loop (so SetLoops(-1) repeats it every `delay` seconds).
		public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
		{
			Sequence s = DOTween.Sequence();
			s.AddInterval(delay);
			s.AddCallback(callback);
			s.isIndependentUpdate = ignoreTimeScale;
			return s;
		}
	}

	internal static class TweenMath
	{
		internal static float Lerp(float from, float to, float p)
		{
			return p == 1f ? to : from + (to - from) * p;
		}

		internal static Vector3 Lerp(Vector3 from, Vector3 to, float p)
		{
			return p == 1f ? to : from + (to - from) * p;
		}
	}
}
