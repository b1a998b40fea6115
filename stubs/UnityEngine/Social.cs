// Stand-in for the Unity engine: Social and UnityEngine.SocialPlatforms (a local user whose sign-in succeeds; reports printed).
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		void Authenticate(Action<bool> callback);
	}

	public interface IAchievement
	{
		string id { get; set; }
		double percentCompleted { get; set; }
		void ReportProgress(Action<bool> callback);
	}
}

namespace UnityEngine
{
	public static class Social
	{
		sealed class LocalUser : ILocalUser
		{
			/// <summary>
			/// Signs in at once and always reports success, where Unity's result depends on the
			/// active social platform.
			/// </summary>
			public void Authenticate(Action<bool> callback)
			{
				Console.Out.WriteLine("[Social] signed in");
				callback?.Invoke(true);
			}
		}

		sealed class Achievement : IAchievement
		{
			public string id { get; set; }
			public double percentCompleted { get; set; }

			public void ReportProgress(Action<bool> callback)
			{
				s_Achievements[id ?? ""] = percentCompleted;
				Console.Out.WriteLine("[Social] achievement " + id + " " + percentCompleted.ToString("0.##", CultureInfo.InvariantCulture) + "%");
				callback?.Invoke(true);
			}
		}

		static LocalUser s_User = new LocalUser();
		static readonly Dictionary<string, long> s_Scores = new Dictionary<string, long>();
		static readonly Dictionary<string, double> s_Achievements = new Dictionary<string, double>();

		public static ILocalUser localUser { get { return s_User; } }

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			s_Scores[board ?? ""] = score;
			Console.Out.WriteLine("[Social] score " + score + " to " + board);
			callback?.Invoke(true);
		}

		public static IAchievement CreateAchievement() { return new Achievement(); }

		/// <summary>
		/// Prints the reported scores to the console where Unity would open the platform's
		/// leaderboard screen.
		/// </summary>
		public static void ShowLeaderboardUI()
		{
			Console.Out.WriteLine("[Social] leaderboards:" + (s_Scores.Count == 0 ? " (no scores)" : ""));
			foreach (KeyValuePair<string, long> kv in s_Scores) Console.Out.WriteLine("[Social]   " + kv.Key + ": " + kv.Value);
		}

		public static void ShowAchievementsUI()
		{
			Console.Out.WriteLine("[Social] achievements:" + (s_Achievements.Count == 0 ? " (none reported)" : ""));
			foreach (KeyValuePair<string, double> kv in s_Achievements)
			{
				Console.Out.WriteLine("[Social]   " + kv.Key + ": " + kv.Value.ToString("0.##", CultureInfo.InvariantCulture) + "%");
			}
		}

		internal static void Forget()
		{
			s_User = new LocalUser();
			s_Scores.Clear();
			s_Achievements.Clear();
		}
	}
}
