// Stand-in for the Unity engine: Camera (Camera.main, lens values, and a real perspective/orthographic projection between world, viewport and screen).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		// Every camera component made so far; Camera.main picks from the live ones.
		static readonly List<Camera> s_All = new List<Camera>();

		[field: SerializeField] public float fieldOfView { get; set; } = 60f;
		[field: SerializeField] public bool orthographic { get; set; }
		[field: SerializeField] public float orthographicSize { get; set; } = 5f;
		[field: SerializeField] public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

		public Camera()
		{
			s_All.Add(this);
		}

		// The enabled camera on an active object tagged "MainCamera"; failing that, the first enabled camera on an active object.
		public static Camera main
		{
			get
			{
				s_All.RemoveAll(c => c == null);
				Camera first = null;
				foreach (Camera c in s_All)
				{
					GameObject go = c.gameObject;
					if (go == null || !c.enabled || !go.activeInHierarchy) continue;
					if (go.CompareTag("MainCamera")) return c;
					if (first == null) first = c;
				}
				return first;
			}
		}

		// Width over height of the camera's part of the screen.
		float aspect
		{
			get
			{
				float h = Screen.height * rect.height;
				return h > 0f ? Screen.width * rect.width / h : 1f;
			}
		}

		Vector3 WorldToViewportPoint(Vector3 position)
		{
			Transform t = transform;
			Vector3 local = Quaternion.Inverse(t.rotation) * (position - t.position);
			float depth = local.z;
			float halfH, halfW;
			if (orthographic)
			{
				halfH = orthographicSize;
			}
			else
			{
				halfH = depth * (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			}
			halfW = halfH * aspect;
			float vx = halfW != 0f ? local.x / halfW * 0.5f + 0.5f : 0.5f;
			float vy = halfH != 0f ? local.y / halfH * 0.5f + 0.5f : 0.5f;
			return new Vector3(vx, vy, depth);
		}

		Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float depth = position.z;
			float halfH = orthographic ? orthographicSize : depth * (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			float halfW = halfH * aspect;
			Vector3 local = new Vector3((position.x * 2f - 1f) * halfW, (position.y * 2f - 1f) * halfH, depth);
			Transform t = transform;
			return t.position + t.rotation * local;
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = WorldToViewportPoint(position);
			Rect r = rect;
			return new Vector3((r.x + v.x * r.width) * Screen.width, (r.y + v.y * r.height) * Screen.height, v.z);
		}

		Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Rect r = rect;
			float pw = r.width * Screen.width;
			float ph = r.height * Screen.height;
			float vx = pw != 0f ? (position.x - r.x * Screen.width) / pw : 0.5f;
			float vy = ph != 0f ? (position.y - r.y * Screen.height) / ph : 0.5f;
			return ViewportToWorldPoint(new Vector3(vx, vy, position.z));
		}

		// A ray from the near plane through the screen point (pixels).
		public Ray ScreenPointToRay(Vector3 pos)
		{
			Vector3 origin = ScreenToWorldPoint(new Vector3(pos.x, pos.y, 0.3f));
			Transform t = transform;
			Vector3 dir = orthographic ? t.rotation * Vector3.forward : origin - t.position;
			return new Ray(origin, dir);
		}
	}
}
