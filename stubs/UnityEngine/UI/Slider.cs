// Stand-in for the Unity engine: UnityEngine.UI.Slider (a value kept within minValue..maxValue).
namespace UnityEngine.UI
{
	public class Slider : Behaviour
	{
		[field: SerializeField] public float minValue { get; set; }
		[field: SerializeField] public float maxValue { get; set; } = 1f;

		[SerializeField] float m_Value;

		public float value
		{
			get { return m_Value; }
			set { m_Value = Mathf.Clamp(value, minValue, maxValue); }
		}
	}
}
