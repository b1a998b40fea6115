// Stand-in for the Unity engine: RectTransformUtility (screen point <-> world / rectangle-local point through a camera).
namespace UnityEngine
{
	public static class RectTransformUtility
	{
		// Screen pixels of a world point; without a camera (overlay canvas) world x/y are pixels already.
		public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
		{
			if (cam == null) return new Vector2(worldPoint.x, worldPoint.y);
			return cam.WorldToScreenPoint(worldPoint);
		}

		// The point of the rectangle's plane under the screen point, in the rectangle's local space.
		public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
		{
			localPoint = Vector2.zero;
			Ray ray = cam == null
				? new Ray(new Vector3(screenPoint.x, screenPoint.y, -100000f), Vector3.forward)
				: cam.ScreenPointToRay(screenPoint);

			Vector3 normal = rect.rotation * Vector3.forward;
			float denom = Vector3.Dot(ray.direction, normal);
			if (Mathf.Abs(denom) < 1e-6f) return false;
			float dist = Vector3.Dot(rect.position - ray.origin, normal) / denom;
			Vector3 hit = ray.GetPoint(dist);

			Vector3 local = Quaternion.Inverse(rect.rotation) * (hit - rect.position);
			Vector3 scale = Vector3.one;
			for (Transform t = rect; t != null; t = t.parent)
			{
				scale = Vector3.Scale(scale, t.localScale);
			}
			localPoint = new Vector2(scale.x != 0f ? local.x / scale.x : 0f, scale.y != 0f ? local.y / scale.y : 0f);
			return true;
		}
	}
}
