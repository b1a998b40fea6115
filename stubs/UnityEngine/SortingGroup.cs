// Stand-in for the Unity engine: UnityEngine.Rendering.SortingGroup (holds its sorting order).
namespace UnityEngine.Rendering
{
	public sealed class SortingGroup : Behaviour
	{
		[field: SerializeField] public int sortingOrder { get; set; }
	}
}
