// Stand-in for Unity Ads and for Google Play Games with Unity's Social API: no ad network and no
// sign-in service. Each call logs what it was given. Sign-in succeeds and an ad is ready, unless
// Engine.Offline (OFFLINE=1); an ad's result comes back on a later frame, never inside Show.
using System;
using UnityEngine;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        /// <summary>
        /// How the next ad ends; only a test sets it.
        /// </summary>
        public static ShowResult Result = ShowResult.Finished;

        public static bool IsReady(string placementId)
        {
            return !Engine.Offline;
        }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            ShowResult result = Result;
            Debug.Log("Advertisement: showing " + placementId);
            Engine.Later(() =>
            {
                Debug.Log("Advertisement: " + placementId + " " + result);
                showOptions.resultCallback?.Invoke(result);
            });
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }
}

namespace UnityEngine
{
    public static class Social
    {
        internal static LocalUser user = new LocalUser();

        public static SocialPlatforms.ILocalUser localUser { get { return user; } }

        public static void ShowAchievementsUI()
        {
            Debug.Log("Social: ShowAchievementsUI");
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Debug.Log("Social: ReportScore " + score + " to " + board);
            callback(!Engine.Offline);
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Debug.Log("Social: ReportProgress " + achievementID + " " + progress);
            callback(!Engine.Offline);
        }

        internal class LocalUser : SocialPlatforms.ILocalUser
        {
            public bool authenticated { get; private set; }

            public void Authenticate(Action<bool> callback)
            {
                authenticated = !Engine.Offline;
                Debug.Log("Social: Authenticate " + (authenticated ? "signed in" : "failed"));
                callback(authenticated);
            }
        }
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

        public static PlayGamesPlatform Activate()
        {
            Debug.Log("PlayGamesPlatform: Activate");
            return Instance;
        }

        public void ShowLeaderboardUI(string leaderboardId)
        {
            Debug.Log("PlayGamesPlatform: ShowLeaderboardUI " + leaderboardId);
        }
    }
}

namespace GooglePlayGames.BasicApi.SavedGame
{
    /// <summary>
    /// The menu imports this namespace but calls nothing in it.
    /// </summary>
    public interface ISavedGameClient
    {
    }
}
