// Stand-in for the Unity engine: Renderer, SpriteRenderer, LineRenderer, TrailRenderer (holders of the values the code writes).
namespace UnityEngine
{
	public class Renderer : Component
	{
		[field: SerializeField] public bool enabled { get; set; } = true;
		[field: SerializeField] public int sortingOrder { get; set; }
	}

	public sealed class SpriteRenderer : Renderer
	{
		[field: SerializeField] public Sprite sprite { get; set; }
		[field: SerializeField] public Color color { get; set; } = Color.white;
	}

	public sealed class LineRenderer : Renderer
	{
		/// <summary>
		/// Fixed at two points; Unity's LineRenderer sets the count through positionCount.
		/// </summary>
		[SerializeField] Vector3[] m_Positions = new Vector3[2];

		public void SetPosition(int index, Vector3 position)
		{
			if (index >= 0 && index < m_Positions.Length) m_Positions[index] = position;
		}
	}

	public sealed class TrailRenderer : Renderer
	{
		[field: SerializeField] public float time { get; set; } = 5f;
		[field: SerializeField] public float widthMultiplier { get; set; } = 1f;
	}
}
