// Stand-in for the Google Play Games plugin (a sign-in service): sign-in and sign-out print what they
// would do and sign-in answers that it succeeded; the leaderboard and achievement screens are printed.
using System;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        static PlayGamesPlatform instance;

        public static bool DebugLogEnabled;

        public static PlayGamesPlatform Instance
        {
            get { return instance ?? (instance = new PlayGamesPlatform()); }
        }

        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            instance = new PlayGamesPlatform();
        }

        public static PlayGamesPlatform Activate()
        {
            return Instance;
        }

        public void Authenticate(Action<bool> callback, bool silent)
        {
            Console.WriteLine("[play games] signed in");
            callback?.Invoke(true);
        }

        public void SignOut()
        {
            Console.WriteLine("[play games] signed out");
        }

        public void ShowLeaderboardUI()
        {
            Console.WriteLine("[play games] leaderboards");
        }

        public void ShowAchievementsUI()
        {
            Console.WriteLine("[play games] achievements");
        }
    }
}

namespace GooglePlayGames.BasicApi
{
    public struct PlayGamesClientConfiguration
    {
        public class Builder
        {
            public PlayGamesClientConfiguration Build()
            {
                return new PlayGamesClientConfiguration();
            }
        }
    }
}
