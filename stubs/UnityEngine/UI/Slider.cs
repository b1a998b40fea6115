// Stand-in for the Unity engine: UnityEngine.UI.Slider (a value kept within 0..1; a change calls onValueChanged).
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Slider : Behaviour
	{
		public class SliderEvent : UnityEvent<float> { }

		[SerializeField] float m_Value;

		public SliderEvent onValueChanged { get; set; } = new SliderEvent();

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
