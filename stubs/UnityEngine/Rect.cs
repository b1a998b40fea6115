// Stand-in for the Unity engine: Rect (x, y, width, height).
using System;

namespace UnityEngine
{
	/// <summary>
	/// Four values only; Unity's Rect also has Contains, Overlaps.
	/// </summary>
	[Serializable]
	public struct Rect
	{
		float m_X;
		float m_Y;
		float m_Width;
		float m_Height;

		public Rect(float x, float y, float width, float height) { m_X = x; m_Y = y; m_Width = width; m_Height = height; }

		public float x { get { return m_X; } set { m_X = value; } }
		public float y { get { return m_Y; } set { m_Y = value; } }
		public float width { get { return m_Width; } set { m_Width = value; } }
		public float height { get { return m_Height; } set { m_Height = value; } }
	}
}
