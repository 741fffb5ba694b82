// Stand-in for Google Play Games: a plain sign-in service stand-in. Sign-in succeeds; the scores and
// achievements reported are kept, and the leaderboard and achievement UIs print them.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
    public enum CommonStatusCodes
    {
        Success
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        public Dictionary<string, long> scores = new Dictionary<string, long>();
        public Dictionary<string, double> achievements = new Dictionary<string, double>();

        public static PlayGamesPlatform Instance
        {
            get { return Social.Active as PlayGamesPlatform ?? new PlayGamesPlatform(); }
        }

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return (PlayGamesPlatform)Social.Active;
        }

        public ILocalUser localUser
        {
            get { return this; }
        }

        public bool authenticated { get; private set; }

        public void Authenticate(Action<bool> callback)
        {
            Debug.Log("Play Games: signed in");
            authenticated = true;
            callback(true);
        }

        public bool IsAuthenticated()
        {
            return authenticated;
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            achievements[achievementID] = progress;
            callback(true);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            scores[board] = score;
            callback(true);
        }

        public void ShowAchievementsUI()
        {
            Debug.Log("Play Games achievements: " + string.Join(", ", achievements.Select(a => a.Key + " " + a.Value + "%")));
        }

        public void ShowLeaderboardUI()
        {
            Debug.Log("Play Games leaderboards: " + string.Join(", ", scores.Select(s => s.Key + " " + s.Value)));
        }

        public void ShowLeaderboardUI(string leaderboardId)
        {
            Debug.Log("Play Games leaderboard " + leaderboardId + ": " + (scores.ContainsKey(leaderboardId) ? scores[leaderboardId].ToString() : "no score"));
        }
    }
}
