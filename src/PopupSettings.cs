/*
 * Pause menu: Show plays the open tweens and disables the Bounce controller, while Hide reverses
 * both tweens, re-enables the controller, then hands deactivation to GameUIManager after a delay.
 */
using UnityEngine;
using Rooster;
using UnityEngine.SceneManagement;

public class PopupSettings : SingletonGame<PopupSettings>, IPopup
{

    public TweenPosition tweenPos;
    public TweenAlpha tweenAlpha;

    public void Hide()
    {
        tweenAlpha.PlayReverse();
        tweenPos.PlayReverse();
        Bounce.Instance.ActiveController();
        // Gives the reverse tweens 1.5 s to play before HidePopupSettings turns off the root and
        // this popup's object.
        Run.After(1.5f, () =>
        {
            GameUIManager.Instance.HidePopupSettings();
        });
        
    }

    public void Show()
    {
        tweenAlpha.PlayForward();
        tweenPos.PlayForward();
        Bounce.Instance.DeActiveController();
    }

    //event
    public void OnClickResume()
    {
        // Resume goes through Hide so the controller is re-enabled.
        SoundManager.Instance.PlaySound("click", 0.1f, () =>
        {
            Hide();
        });
    }

    public void OnClickReplay()
    {
        SoundManager.Instance.PlaySound("click", 0.1f, () =>
        {
            SceneManager.LoadScene("MainGameScene");
        });
    }

    public void OnClickExit()
    {
        SoundManager.Instance.PlaySound("click", 0.1f, () =>
        {
            SceneManager.LoadScene("MenuScene");
        });
    }
}
