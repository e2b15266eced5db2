// Stand-in for the Play Games sign-in and leaderboard service (not its code): the local user is
// signed in at once, scores are kept in memory and the leaderboard is only logged.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration(); }
        }
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        public static bool DebugLogEnabled;
        public static PlayGamesPlatform Instance;
        readonly LocalUser user = new LocalUser();
        /// <summary>The last score reported to each leaderboard.</summary>
        public readonly Dictionary<string, long> scores = new Dictionary<string, long>();

        public static void InitializeInstance(BasicApi.PlayGamesClientConfiguration configuration)
        {
            Instance = new PlayGamesPlatform();
        }

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public ILocalUser localUser { get { return user; } }

        /// <summary>Answers whether the score was taken: only for a signed-in user.</summary>
        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (user.authenticated) scores[board] = score;
            callback(user.authenticated);
        }

        public void ShowLeaderboardUI(string board)
        {
            Debug.Log("Play Games: leaderboard " + board + " opened");
        }

        class LocalUser : ILocalUser
        {
            public bool authenticated { get; private set; }

            public void Authenticate(Action<bool> callback)
            {
                authenticated = true;
                callback(true);
            }
        }
    }
}
