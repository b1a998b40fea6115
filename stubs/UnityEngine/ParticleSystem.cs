// Stand-in for the Unity engine: ParticleSystem (the time and module values the code reads and writes; no particles are simulated).
namespace UnityEngine
{
	public sealed class ParticleSystem : Component
	{
		[SerializeField] Color m_StartColor = Color.white;
		[SerializeField] float m_StartSize = 1f;
		[SerializeField] float m_ShapeArc = 360f;
		[SerializeField] Vector3 m_ShapeRotation;

		public float time { get; set; }

		public void Play() { }

		public void Stop() { time = 0f; }

		// The old single-colour form of main.startColor.
		public Color startColor
		{
			get { return m_StartColor; }
			set { m_StartColor = value; }
		}

		public MainModule main { get { return new MainModule(this); } }
		public ShapeModule shape { get { return new ShapeModule(this); } }

		// A view onto the system: setting a value through a copy changes the system, as in Unity.
		public struct MainModule
		{
			readonly ParticleSystem m_System;

			internal MainModule(ParticleSystem system) { m_System = system; }

			public MinMaxGradient startColor
			{
				get { return m_System.m_StartColor; }
				set { m_System.m_StartColor = value.color; }
			}

			public MinMaxCurve startSize
			{
				get { return m_System.m_StartSize; }
				set { m_System.m_StartSize = value.constant; }
			}
		}

		public struct ShapeModule
		{
			readonly ParticleSystem m_System;

			internal ShapeModule(ParticleSystem system) { m_System = system; }

			public float arc
			{
				get { return m_System.m_ShapeArc; }
				set { m_System.m_ShapeArc = value; }
			}

			public Vector3 rotation
			{
				get { return m_System.m_ShapeRotation; }
				set { m_System.m_ShapeRotation = value; }
			}
		}

		public struct MinMaxGradient
		{
			public Color color;

			public MinMaxGradient(Color color) { this.color = color; }

			public static implicit operator MinMaxGradient(Color color) { return new MinMaxGradient(color); }
		}

		public struct MinMaxCurve
		{
			public float constant;

			public MinMaxCurve(float constant) { this.constant = constant; }

			public static implicit operator MinMaxCurve(float constant) { return new MinMaxCurve(constant); }
		}
	}
}
