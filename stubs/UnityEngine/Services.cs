// Stand-in for the Unity engine, not Unity's code: the application, PlayerPrefs, URL escaping
// and Social, which hands each call to the active platform. There is no browser: OpenURL prints
// the address.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Application
    {
        public static int loadedLevel { get; internal set; }

        // Takes effect at the end of the frame.
        public static void LoadLevel(int index) { SceneManager.requested = index; }

        public static void OpenURL(string url) { Console.WriteLine("open " + url); }
    }

    /// <summary>
    /// Kept as key=value lines in the file named by PLAYERPREFS (default playerprefs.txt), read
    /// at launch.
    /// </summary>
    public static class PlayerPrefs
    {
        internal static Dictionary<string, int> values;

        static string Path { get { return Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.txt"; } }

        static Dictionary<string, int> Values
        {
            get
            {
                return values ??= File.Exists(Path)
                    ? File.ReadAllLines(Path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
                    : new Dictionary<string, int>();
            }
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }

        public static int GetInt(string key) { return Values.TryGetValue(key, out int value) ? value : 0; }

        public static void SetInt(string key, int value) { Values[key] = value; }

        public static void Save() { File.WriteAllLines(Path, Values.Select(p => p.Key + "=" + p.Value)); }
    }

    public class WWW
    {
        public static string EscapeURL(string s) { return System.Net.WebUtility.UrlEncode(s); }
    }

    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void ShowLeaderboardUI();
        void ShowAchievementsUI();
    }

    public static class Social
    {
        public static ISocialPlatform Active;

        public static ILocalUser localUser { get { return Active.localUser; } }

        public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Active.ReportProgress(achievementID, progress, callback); }

        public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }

        public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }
    }
}
