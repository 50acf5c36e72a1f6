// Stand-in for Unity's Social API (UnityEngine.Social, UnityEngine.SocialPlatforms): the game
// talks to whichever platform is Social.Active. Until another is activated (Google Play Games,
// stubs/GooglePlayGames/), Active is Unity's plain local platform: signing in succeeds at once
// and reported scores are kept here, each leaderboard holding the best one.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
    }

    public class Local : ISocialPlatform, ILocalUser
    {
        /// <summary>Best score reported to each leaderboard.</summary>
        protected readonly Dictionary<string, long> scores = new Dictionary<string, long>();
        protected bool signedIn;

        public ILocalUser localUser { get { return this; } }
        public bool authenticated { get { return signedIn; } }

        public void Authenticate(Action<bool> callback)
        {
            signedIn = true;
            callback?.Invoke(true);
        }

        /// <summary>Kept only for a signed-in user; the callback says whether it was.</summary>
        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (signedIn && (!scores.TryGetValue(board, out long best) || score > best)) scores[board] = score;
            callback?.Invoke(signedIn);
        }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        public static ISocialPlatform Active { get; set; } = new Local();
        public static ILocalUser localUser { get { return Active.localUser; } }
        public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
    }
}
