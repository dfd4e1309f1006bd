// Stand-in for the engine's Social API: a local user that authenticates at once; reported scores are kept in memory.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface IUserProfile
    {
        string userName { get; }
        string id { get; }
        Texture2D image { get; }
    }

    public interface ILocalUser : IUserProfile
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
    // Game Center is not on this machine; the type only gives the namespace that callers import.
    public class GameCenterPlatform { }
}

namespace UnityEngine
{
    public static class Social
    {
        sealed class LocalUser : ILocalUser
        {
            public string userName => "Local User";
            public string id => "local";
            public Texture2D image => null;
            public bool authenticated { get; private set; }

            public void Authenticate(Action<bool> callback)
            {
                authenticated = true;
                callback?.Invoke(true);
            }
        }

        static readonly LocalUser user = new LocalUser();
        // Scores reported by the local user, per leaderboard id.
        static readonly Dictionary<string, List<long>> scores = new Dictionary<string, List<long>>();

        public static ILocalUser localUser => user;

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            if (user.authenticated)
            {
                if (!scores.TryGetValue(board, out var list)) scores[board] = list = new List<long>();
                list.Add(score);
                Debug.Log("Social: reported " + score + " to " + board);
            }
            callback?.Invoke(user.authenticated);
        }

        public static void ShowLeaderboardUI() => Debug.Log("Social: leaderboard UI shown");
        public static void ShowAchievementsUI() => Debug.Log("Social: achievements UI shown");
    }
}
