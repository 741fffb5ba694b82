/*
 * Lose popup. Show is called by GameUIManager after the object is activated and requests an
 * interstitial ad. Each button plays the click sound and passes the scene load as its callback;
 * Hide does nothing.
 */
using UnityEngine;
using Rooster;
using UnityEngine.SceneManagement;

public class PopupLose : SingletonGame<PopupLose>, IPopup
{

    public void Hide()
    {
    }

    public void Show()
    {
        AdsManager.Instance.ShowInterstitial();
    }

    public void OnClickMap()
    {
        SoundManager.Instance.PlaySound("click", 0.1f, () =>
        {
            SceneManager.LoadScene("MapScene");
        });
    }

    public void OnClickReplay()
    {
        SoundManager.Instance.PlaySound("click", 0.1f, () =>
        {
            SceneManager.LoadScene("MainGameScene");
        });
    }

    public void OnClickMenu()
    {
        SoundManager.Instance.PlaySound("click", 0.1f, () =>
        {
            SceneManager.LoadScene("MenuScene");
        });
    }
}
