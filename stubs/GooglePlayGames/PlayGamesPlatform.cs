// Stand-in for the Google Play Games plug-in and its sign-in and leaderboard service, not
// Google's code: Authenticate signs the local player in; it keeps each leaderboard's best and
// the unlocked achievements, prints each report, and its screens print what it holds.
using System;
using System.Collections.Generic;
using System.Linq;
using GooglePlayGames.BasicApi;
using UnityEngine;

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
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        public static bool DebugLogEnabled;
        public static PlayGamesPlatform Instance { get; private set; }

        public readonly Dictionary<string, long> best = new Dictionary<string, long>();
        public readonly List<string> unlocked = new List<string>();

        public bool authenticated { get; private set; }
        public ILocalUser localUser { get { return this; } }

        public static void InitializeInstance(PlayGamesClientConfiguration configuration) { Instance = new PlayGamesPlatform(); }

        // Makes Play Games the platform that Social hands its calls to.
        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            Console.WriteLine("Play Games: signed in");
            callback(true);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            Console.WriteLine("Play Games: score " + score + " reported to " + board);
            best[board] = Math.Max(score, best.GetValueOrDefault(board, long.MinValue));
            callback(true);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Console.WriteLine("Play Games: " + achievementID + " at " + progress + "%");
            if (progress >= 100 && !unlocked.Contains(achievementID)) { unlocked.Add(achievementID); }
            callback(true);
        }

        public void ShowLeaderboardUI() { Console.WriteLine("Play Games leaderboards: " + string.Join(", ", best.Select(b => b.Key + " best " + b.Value))); }

        public void ShowAchievementsUI() { Console.WriteLine("Play Games achievements: " + string.Join(", ", unlocked)); }
    }
}
