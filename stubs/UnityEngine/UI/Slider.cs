// Stand-in for the Unity engine: UnityEngine.UI.Slider (a value kept within 0..1).
namespace UnityEngine.UI
{
	public class Slider : Behaviour
	{
		[SerializeField] float m_Value;

		public float value
		{
			get { return m_Value; }
			set { m_Value = Mathf.Clamp01(value); }
		}
	}
}
