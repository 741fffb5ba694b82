/*
 * Ends a level with a win: showing the popup raises the stored max level, posts the level's total
 * time as a score and shows an interstitial. Each button plays a click sound and hands its scene
 * load to PlaySound as the callback.
 */
using Rooster;
using UnityEngine.SceneManagement;

public class PopupWin : SingletonGame<PopupWin>, IPopup
{

    public void Hide()
    {
    }

    /// <summary>
    /// Opens the next level, sends the level's time to the leaderboard and shows an interstitial ad.
    /// </summary>
    public void Show()
    {
        int next = GameSharedPref.GetCurrentLevel() + 1;
        // Raises the stored max only: finishing level 3 with max 3 unlocks 4, replaying level 1
        // with max 5 changes nothing, and nothing past MAX_LEVEL is ever stored.
        if (next <= MapManager.MAX_LEVEL && next > GameSharedPref.GetMaxLevel())
        {
            GameSharedPref.SetMaxLevel(next);
        }
        SingletonGame<GPSManager>.Instance.PutTimer(SingletonGame<LevelManager>.Instance.totalTime);
        AdsManager.Instance.ShowInterstitial();
    }

    public void OnClickNext()
    {
        SoundManager.Instance.PlaySound("click", 0.1f, () =>
        {
            // Clamped, so Next on the last level reloads that same level instead of one past
            // MAX_LEVEL.
            GameSharedPref.SetCurrentLevel(System.Math.Min(GameSharedPref.GetCurrentLevel() + 1, MapManager.MAX_LEVEL));
            SceneManager.LoadScene("MainGameScene");
        });
    }

    public void OnClickMap()
    {
        SoundManager.Instance.PlaySound("click", 0.1f, () =>
        {
            SceneManager.LoadScene("MapScene");
        });
    }
}
