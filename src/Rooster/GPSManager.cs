/*
 * Wraps Google Play Games sign-in, leaderboards and achievements. Start activates the platform
 * when IsActive is set, and signs in at once when IsAuthenticate asks for it. The leaderboard and
 * achievement screens sign in first when needed and continue only if sign-in succeeds.
 * UnLockAchievement and PutScore return at once when the player isn't signed in, and PutTimer
 * reports to the first LeaderBoards entry.
 */
using System.Collections.Generic;
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;

namespace Rooster
{
    public class GPSManager : SingletonGame<GPSManager>
    {
        public bool IsActive;
        public bool IsAuthenticate;
        public List<string> LeaderBoards;

        private void Start()
        {
            if(IsActive)
            {
                PlayGamesPlatform.Activate();
                
                if(IsAuthenticate && !PlayGamesPlatform.Instance.IsAuthenticated())
                {
                 	Authenticate();
                }
            }
        }

        void Authenticate(System.Action callback = null)
        {
            // The callback runs only on success, so a failed sign-in shows nothing.
            Social.localUser.Authenticate((bool success) => {
                if (success && callback != null)
                {
                    callback();    
                }
            });
        }

        public void AuthenticateAndShowLeaderBoard()
        {
            if(!PlayGamesPlatform.Instance.IsAuthenticated())
            {
                Authenticate(ShowAllLeaderBoard);
            }
            else
            {
                ShowAllLeaderBoard();
            }
            
        }

        public void ShowLeaderBoard(string leaderBoard)
        {
            // Opens one leaderboard by id without checking sign-in.
            PlayGamesPlatform.Instance.ShowLeaderboardUI(leaderBoard);
        }

        public void ShowAllLeaderBoard()
        {
            PlayGamesPlatform.Instance.ShowLeaderboardUI();
        }

        public void UnLockAchievement(string achievement, System.Action callBackSuccess)
        {
            if(!PlayGamesPlatform.Instance.IsAuthenticated())
            {
                return;
            }

            PlayGamesPlatform.Activate();

            // Progress 100 fully unlocks the achievement; callBackSuccess runs only on a
            // successful report.
            Social.ReportProgress(achievement, 100f, (bool success) => {
                if(success && callBackSuccess != null)
                {
                    callBackSuccess();
                }
            });
        }

        public void ShowAchievementUI()
        {
            if(!PlayGamesPlatform.Instance.IsAuthenticated())
            {
                Authenticate(Social.ShowAchievementsUI);
            }
            else
            {
                Social.ShowAchievementsUI();
            }
        }

        public void PutScore(long score, string leaderBoard)
        {
            if(!PlayGamesPlatform.Instance.IsAuthenticated())
            {
                return;
            }

            PlayGamesPlatform.Activate();

            // The report's result is ignored.
            Social.ReportScore(score, leaderBoard, (bool success) => { });
        }

        public void PutTimer(int time)
        {
            // LeaderBoards needs at least one entry.
            PutScore(time, LeaderBoards[0]);
        }
    }
}
