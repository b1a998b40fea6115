// Stand-in for DOTween: the UI and sprite shortcuts src calls (DOFade, DOFillAmount, DOAnchorPosY).
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public static class DOTweenModuleUI
	{
		public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
		{
			float from = 0f;
			return new Tweener(target, duration, () => from = target.alpha, p => target.alpha = TweenMath.Lerp(from, endValue, p));
		}

		public static Tweener DOFade(this Image target, float endValue, float duration)
		{
			return FadeGraphic(target, endValue, duration);
		}

		public static Tweener DOFade(this Text target, float endValue, float duration)
		{
			return FadeGraphic(target, endValue, duration);
		}

		public static Tweener DOFillAmount(this Image target, float endValue, float duration)
		{
			float from = 0f;
			float to = Mathf.Clamp01(endValue);
			return new Tweener(target, duration, () => from = target.fillAmount, p => target.fillAmount = TweenMath.Lerp(from, to, p));
		}

		public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration)
		{
			float from = 0f;
			return new Tweener(target, duration, () => from = target.anchoredPosition.y, p =>
			{
				Vector2 v = target.anchoredPosition;
				v.y = TweenMath.Lerp(from, endValue, p);
				target.anchoredPosition = v;
			});
		}

		static Tweener FadeGraphic(Graphic target, float endValue, float duration)
		{
			float from = 0f;
			return new Tweener(target, duration, () => from = target.color.a, p =>
			{
				Color c = target.color;
				c.a = TweenMath.Lerp(from, endValue, p);
				target.color = c;
			});
		}
	}

	public static class DOTweenModuleSprite
	{
		public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
		{
			float from = 0f;
			return new Tweener(target, duration, () => from = target.color.a, p =>
			{
				Color c = target.color;
				c.a = TweenMath.Lerp(from, endValue, p);
				target.color = c;
			});
		}
	}
}
