// Stand-in for the Google Play Games plugin (GooglePlayGames.PlayGamesPlatform): a sign-in and
// leaderboard service, not rebuilt. Activate makes it Social.Active; signing in succeeds,
// reported scores are kept per leaderboard (its best), ShowLeaderboardUI prints a board to
// Console.Out and SignOut signs out.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : Local
    {
        static readonly PlayGamesPlatform instance = new PlayGamesPlatform();

        PlayGamesPlatform() { }

        public static PlayGamesPlatform Activate()
        {
            Social.Active = instance;
            return instance;
        }

        public void ShowLeaderboardUI(string leaderboardId)
        {
            if (!signedIn) Console.Out.WriteLine("Leaderboard " + leaderboardId + ": not signed in");
            else if (scores.TryGetValue(leaderboardId, out long best)) Console.Out.WriteLine("Leaderboard " + leaderboardId + ": " + best);
            else Console.Out.WriteLine("Leaderboard " + leaderboardId + ": no score");
        }

        public void SignOut() { signedIn = false; }
    }
}

namespace GooglePlayGames.BasicApi
{
    /// <summary>The plugin's client settings; ScoreBoard only imports this namespace, which needs a type.</summary>
    public class PlayGamesClientConfiguration
    {
    }
}
