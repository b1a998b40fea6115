// Stand-in for the Unity engine: SceneManager, Scene, AsyncOperation (a load happens at the end of the frame).
namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		internal bool m_Done;
		public bool isDone { get { return m_Done; } }
		public float progress { get { return m_Done ? 1f : 0f; } }
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		string m_Name;
		internal Scene(string name) { m_Name = name; }
		public string name { get { return m_Name; } }
	}

	public static class SceneManager
	{
		public static void LoadScene(string sceneName) { Loop.RequestLoad(sceneName, null); }

		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			var op = new AsyncOperation();
			Loop.RequestLoad(sceneName, op);
			return op;
		}

		public static Scene GetActiveScene() { return new Scene(Loop.activeScene); }
	}
}
