// Stand-in for DOTween: the Transform, Camera and Component shortcuts src calls (DOMove, DOScale, DORotate, DOPath, DOKill, ...).
using System;
using UnityEngine;

namespace DG.Tweening
{
	/// <summary>
	/// The methods take only the arguments shown. DOTween's optional ones are absent here: snapping
	/// on the moves, the default Fast mode of DORotate, path type and resolution on DOPath, and
	/// randomness, snapping and fadeOut on DOShakePosition.
	/// </summary>
	public static class ShortcutExtensions
	{
		public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
		{
			Vector3 from = Vector3.zero;
			return new Tweener(target, duration, () => from = target.position, p => target.position = TweenMath.Lerp(from, endValue, p));
		}

		public static Tweener DOMoveY(this Transform target, float endValue, float duration)
		{
			float from = 0f;
			return new Tweener(target, duration, () => from = target.position.y, p =>
			{
				Vector3 v = target.position;
				v.y = TweenMath.Lerp(from, endValue, p);
				target.position = v;
			});
		}

		public static Tweener DOMoveZ(this Transform target, float endValue, float duration)
		{
			float from = 0f;
			return new Tweener(target, duration, () => from = target.position.z, p =>
			{
				Vector3 v = target.position;
				v.z = TweenMath.Lerp(from, endValue, p);
				target.position = v;
			});
		}

		public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
		{
			Vector3 from = Vector3.zero;
			return new Tweener(target, duration, () => from = target.localPosition, p => target.localPosition = TweenMath.Lerp(from, endValue, p));
		}

		public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
		{
			float from = 0f;
			return new Tweener(target, duration, () => from = target.localPosition.x, p =>
			{
				Vector3 v = target.localPosition;
				v.x = TweenMath.Lerp(from, endValue, p);
				target.localPosition = v;
			});
		}

		public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
		{
			float from = 0f;
			return new Tweener(target, duration, () => from = target.localPosition.y, p =>
			{
				Vector3 v = target.localPosition;
				v.y = TweenMath.Lerp(from, endValue, p);
				target.localPosition = v;
			});
		}

		public static Tweener DOScale(this Transform target, float endValue, float duration)
		{
			Vector3 from = Vector3.zero;
			Vector3 to = new Vector3(endValue, endValue, endValue);
			return new Tweener(target, duration, () => from = target.localScale, p => target.localScale = TweenMath.Lerp(from, to, p));
		}

		public static Tweener DOScaleX(this Transform target, float endValue, float duration)
		{
			float from = 0f;
			return new Tweener(target, duration, () => from = target.localScale.x, p =>
			{
				Vector3 v = target.localScale;
				v.x = TweenMath.Lerp(from, endValue, p);
				target.localScale = v;
			});
		}

		public static Tweener DOScaleY(this Transform target, float endValue, float duration)
		{
			float from = 0f;
			return new Tweener(target, duration, () => from = target.localScale.y, p =>
			{
				Vector3 v = target.localScale;
				v.y = TweenMath.Lerp(from, endValue, p);
				target.localScale = v;
			});
		}

		// World rotation from the current Euler angles to endValue; Fast takes the short way round on each axis.
		public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode)
		{
			Vector3 from = Vector3.zero;
			Vector3 change = Vector3.zero;
			return new Tweener(target, duration, () =>
			{
				from = target.eulerAngles;
				change = endValue - from;
				if (mode == RotateMode.Fast) change = new Vector3(ShortAngle(change.x), ShortAngle(change.y), ShortAngle(change.z));
			}, p => target.rotation = Quaternion.Euler(p == 1f ? from + change : from + change * p));
		}

		public static Tweener DOLocalRotateQuaternion(this Transform target, Quaternion endValue, float duration)
		{
			Quaternion from = Quaternion.identity;
			return new Tweener(target, duration, () => from = target.localRotation, p => target.localRotation = p == 1f ? endValue : Quaternion.Slerp(from, endValue, p));
		}

		// Rotates by byValue (Euler degrees) on top of whatever else turns the object: each frame adds only its own step.
		public static Tweener DOBlendableRotateBy(this Transform target, Vector3 byValue, float duration, RotateMode mode)
		{
			Vector3 by = mode == RotateMode.Fast ? new Vector3(ShortAngle(byValue.x), ShortAngle(byValue.y), ShortAngle(byValue.z)) : byValue;
			Vector3 done = Vector3.zero;
			return new Tweener(target, duration, () => { }, p =>
			{
				Vector3 now = by * p;
				target.rotation = Quaternion.Euler(now - done) * target.rotation;
				done = now;
			});
		}

		public static Tweener DOBlendableLocalRotateBy(this Transform target, Vector3 byValue, float duration, RotateMode mode)
		{
			Vector3 by = mode == RotateMode.Fast ? new Vector3(ShortAngle(byValue.x), ShortAngle(byValue.y), ShortAngle(byValue.z)) : byValue;
			Vector3 done = Vector3.zero;
			return new Tweener(target, duration, () => { }, p =>
			{
				Vector3 now = by * p;
				target.localRotation = Quaternion.Euler(now - done) * target.localRotation;
				done = now;
			});
		}

		// Straight lines from the current position through the path's points, at an even speed.
		public static Tweener DOPath(this Transform target, Vector3[] path, float duration)
		{
			Vector3[] points = null;
			float[] lengths = null;
			float total = 0f;
			return new Tweener(target, duration, () =>
			{
				points = new Vector3[path.Length + 1];
				points[0] = target.position;
				Array.Copy(path, 0, points, 1, path.Length);
				lengths = new float[path.Length];
				total = 0f;
				for (int i = 0; i < lengths.Length; i++)
				{
					lengths[i] = (points[i + 1] - points[i]).magnitude;
					total += lengths[i];
				}
			}, p =>
			{
				if (p >= 1f || total <= 0f)
				{
					target.position = points[points.Length - 1];
					return;
				}
				float d = Math.Max(0f, p) * total;
				int k = 0;
				while (k < lengths.Length - 1 && d > lengths[k])
				{
					d -= lengths[k];
					k++;
				}
				target.position = TweenMath.Lerp(points[k], points[k + 1], lengths[k] > 0f ? Math.Min(1f, d / lengths[k]) : 1f);
			});
		}

		// A random shake of the local position, weaker towards the end, that ends where it started.
		public static Tweener DOShakePosition(this Transform target, float duration, float strength, int vibrato)
		{
			Vector3 from = Vector3.zero;
			Vector3[] offsets = null;
			Tweener t = new Tweener(target, duration, () =>
			{
				from = target.localPosition;
				int n = Math.Max(2, (int)(vibrato * duration));
				offsets = new Vector3[n + 1];
				for (int i = 1; i < n; i++)
				{
					// Here each point picks a fresh direction from the whole circle, whereas
					// DOTween's shake limits the turn between points by its randomness argument
					// (90 degrees by default).
					float angle = UnityEngine.Random.Range(0f, 360f) * Mathf.Deg2Rad;
					float size = strength * (1f - (float)i / n);
					offsets[i] = new Vector3((float)Math.Cos(angle) * size, (float)Math.Sin(angle) * size, 0f);
				}
			}, p =>
			{
				int n = offsets.Length - 1;
				float x = Math.Max(0f, Math.Min(1f, p)) * n;
				int k = Math.Min((int)x, n - 1);
				target.localPosition = from + TweenMath.Lerp(offsets[k], offsets[k + 1], x - k);
			});
			t.ease = Ease.Linear;
			return t;
		}

		public static Tweener DOFieldOfView(this Camera target, float endValue, float duration)
		{
			float from = 0f;
			return new Tweener(target, duration, () => from = target.fieldOfView, p => target.fieldOfView = TweenMath.Lerp(from, endValue, p));
		}

		// Kills the tweens started on target (a Transform, Text, RectTransform, ...); complete: first jump them to the end.
		public static int DOKill(this Component target, bool complete = false)
		{
			return DOTween.KillTarget(target, complete);
		}

		public static int DOComplete(this Component target)
		{
			return DOTween.CompleteTarget(target);
		}

		static float ShortAngle(float degrees)
		{
			float a = degrees % 360f;
			if (a > 180f) a -= 360f;
			else if (a < -180f) a += 360f;
			return a;
		}
	}
}
