// Stand-in for the Unity engine: SystemLanguage (the languages Application.systemLanguage can report here).
namespace UnityEngine
{
	public enum SystemLanguage
	{
		English,
		Japanese
	}
}
