// Stand-in for the Unity engine: Application (data folder, language, frame rate, OpenURL).
using System;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		// GAME_DATA_DIR if set, else ~/.spaceshooter; read each time, the folder is created.
		public static string persistentDataPath
		{
			get
			{
				string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
				if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".spaceshooter");
				Directory.CreateDirectory(dir);
				return dir;
			}
		}

		public static SystemLanguage systemLanguage
		{
			get { return CultureInfo.CurrentCulture.TwoLetterISOLanguageName == "ja" ? SystemLanguage.Japanese : SystemLanguage.English; }
		}

		public static int targetFrameRate { get; set; } = -1;

		public static void OpenURL(string url) { Console.Out.WriteLine("OpenURL: " + url); }
	}
}
