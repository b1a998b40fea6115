// Stand-in for DOTween: Tween, Tweener and Sequence (the timeline that plays values over frames) and the delegates src hands them.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
	public delegate void TweenCallback();
	public delegate T DOGetter<out T>();
	public delegate void DOSetter<in T>(T pNewValue);

	public enum RotateMode
	{
		Fast,
		FastBeyond360,
	}

	public abstract class Tween
	{
		// Slack for sums of float frame times: a tween of d seconds ends on the frame whose time adds up to d.
		internal const double Eps = 1e-6;

		internal double duration;
		internal int loops = 1;
		internal Ease ease;
		internal object id;
		internal object target;
		internal UnityEngine.GameObject link;
		internal bool isIndependentUpdate;
		internal TweenCallback onStart;
		internal TweenCallback onComplete;

		internal bool active = true;
		internal bool started;
		internal bool isSequenced;

		double m_Elapsed;
		int m_CompletedLoops;

		// Reads the start values (on the first update, as DOTween does).
		internal abstract void Startup();
		// Shows the state at `time` seconds into the current loop.
		internal abstract void Render(double time, bool withCallbacks);
		// Goes back to the start values for the next loop.
		internal abstract void Rewind();
		// True once a Unity object the tween drives has been destroyed.
		internal abstract bool TargetLost();

		// One frame of a tween that is not inside a sequence.
		internal void Step(double dt)
		{
			if (TargetLost() || (link is not null && link == null))
			{
				active = false;
				return;
			}
			if (!started)
			{
				started = true;
				Startup();
				Fire(onStart);
				if (!active) return;
			}
			m_Elapsed += dt;
			while (active)
			{
				if (m_Elapsed < duration - Eps)
				{
					Render(m_Elapsed, true);
					return;
				}
				Render(duration, true);
				if (!active) return;
				m_CompletedLoops++;
				if (loops >= 0 && m_CompletedLoops >= loops)
				{
					active = false;
					Fire(onComplete);
					return;
				}
				m_Elapsed = Math.Max(0.0, m_Elapsed - duration);
				Rewind();
				if (duration <= Eps) return;
			}
		}

		// Jumps to the end and calls OnComplete. Tweens with infinite loops and tweens inside a sequence are left alone.
		internal bool DoComplete(bool withCallbacks)
		{
			if (!active || isSequenced || loops < 0) return false;
			if (!started)
			{
				started = true;
				Startup();
			}
			Render(duration, withCallbacks);
			if (!active) return true;
			active = false;
			Fire(onComplete);
			return true;
		}

		// DOTween's safe mode: an exception in a callback is logged and the tweens go on.
		internal static void Fire(TweenCallback callback)
		{
			if (callback == null) return;
			try
			{
				callback();
			}
			catch (Exception e)
			{
				UnityEngine.Debug.LogError("DOTween callback: " + e);
			}
		}
	}

	public class Tweener : Tween
	{
		readonly Action m_Startup;
		readonly Action<float> m_Apply;

		// apply receives the eased share of the change (0 at the start, exactly 1 at the end).
		internal Tweener(object target, float duration, Action startup, Action<float> apply)
		{
			this.target = target;
			this.duration = duration;
			ease = Ease.OutQuad;
			m_Startup = startup;
			m_Apply = apply;
			DOTween.Add(this);
		}

		internal override void Startup()
		{
			m_Startup();
		}

		internal override void Render(double time, bool withCallbacks)
		{
			m_Apply(EaseCurves.Evaluate(ease, duration > 0.0 ? time / duration : 1.0));
		}

		internal override void Rewind()
		{
			Render(0.0, false);
		}

		internal override bool TargetLost()
		{
			UnityEngine.Object o = target as UnityEngine.Object;
			return !ReferenceEquals(o, null) && o == null;
		}
	}

	public sealed class Sequence : Tween
	{
		sealed class Item
		{
			public double time;
			public Tween tween;
			public TweenCallback callback;
			public bool done;
		}

		readonly List<Item> m_Items = new List<Item>();
		double m_LastInsert;

		internal Sequence()
		{
			ease = Ease.Linear;
			DOTween.Add(this);
		}

		internal void AddTween(Tween t, bool join)
		{
			DOTween.Remove(t);
			t.isSequenced = true;
			double at = join ? m_LastInsert : duration;
			m_Items.Add(new Item { time = at, tween = t });
			m_LastInsert = at;
			// A nested tween's loops are not counted: it fills its duration once, where DOTween
			// gives it duration × loops (infinite loops become one).
			duration = Math.Max(duration, at + t.duration);
		}

		internal void AddInterval(double interval)
		{
			m_LastInsert = duration;
			duration += interval;
		}

		internal void AddCallback(TweenCallback callback)
		{
			m_Items.Add(new Item { time = duration, callback = callback });
			m_LastInsert = duration;
		}

		internal override void Startup()
		{
		}

		internal override void Render(double time, bool withCallbacks)
		{
			double pos = time;
			if (ease != Ease.Linear && duration > 0.0) pos = duration * EaseCurves.Evaluate(ease, time / duration);
			for (int i = 0; i < m_Items.Count && active; i++)
			{
				Item it = m_Items[i];
				if (it.done || pos + Eps < it.time) continue;
				if (it.callback != null)
				{
					it.done = true;
					if (withCallbacks) Fire(it.callback);
					continue;
				}
				Tween t = it.tween;
				if (!t.started)
				{
					t.started = true;
					t.Startup();
					if (withCallbacks) Fire(t.onStart);
				}
				double local = pos - it.time;
				if (local >= t.duration - Eps)
				{
					it.done = true;
					t.Render(t.duration, withCallbacks);
					if (withCallbacks) Fire(t.onComplete);
				}
				else
				{
					t.Render(Math.Max(0.0, local), withCallbacks);
				}
			}
		}

		internal override void Rewind()
		{
			for (int i = m_Items.Count - 1; i >= 0; i--)
			{
				Item it = m_Items[i];
				it.done = false;
				if (it.tween != null && it.tween.started) it.tween.Rewind();
			}
		}

		internal override bool TargetLost()
		{
			foreach (Item it in m_Items)
			{
				if (it.tween != null && it.tween.TargetLost()) return true;
			}
			return false;
		}
	}
}
