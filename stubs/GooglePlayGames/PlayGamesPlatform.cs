// Stand-in for Google Play Games (GooglePlayGames): activation only; UnityEngine.Social (Unity stand-in) serves sign-in and reports.
using GooglePlayGames.BasicApi;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        private static readonly PlayGamesPlatform s_Instance = new PlayGamesPlatform();

        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
        }

        public static PlayGamesPlatform Activate()
        {
            return s_Instance;
        }
    }
}
