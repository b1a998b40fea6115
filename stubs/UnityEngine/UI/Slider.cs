// Stand-in for the Unity engine: UnityEngine.UI.Slider (a value kept within 0..1; a change calls onValueChanged).
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Slider : Behaviour
	{
		[SerializeField] float m_Value;

		public UnityEvent<float> onValueChanged { get; } = new UnityEvent<float>();

		public float value
		{
			get { return m_Value; }
			set
			{
				float v = Mathf.Clamp01(value);
				if (v == m_Value) return;
				m_Value = v;
				onValueChanged.Invoke(v);
			}
		}
	}
}
