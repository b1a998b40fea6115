// Stand-in for the Unity engine: LayerMask and the project's layer names.
namespace UnityEngine
{
	public struct LayerMask
	{
		// Unity's built-in layers plus the project's own ("StageWall" holds the stage walls).
		static readonly string[] s_Names = {
			"Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "",
			"StageWall"
		};

		public static int NameToLayer(string layerName)
		{
			if (string.IsNullOrEmpty(layerName)) return -1;
			for (int i = 0; i < s_Names.Length; i++)
			{
				if (s_Names[i] == layerName) return i;
			}
			return -1;
		}
	}
}
