/*
 * Runs a yes/no confirmation popup. Show fades the backdrop and panel in, sets the message and
 * stores the callbacks. Each button handler runs its stored callback and then Hide, which reverses
 * the tweens and deactivates both objects after a delay. Show returns the instance so the
 * HideButton methods can be chained onto it.
 */
using Rooster;
using UnityEngine;
using System;


public class PopupConfirm : SingletonGame<PopupConfirm>
{
    public UILabel txtMessage;
    public GameObject ButtonYes;
    public GameObject ButtonNo;
    public UIGrid GridButton;
    public TweenAlpha fade;
    public TweenPosition popup;

    private Action OnActionYes;
    private Action OnActionNo;
    /// <summary>
    /// Counts Show calls; Hide compares it later to tell whether the popup was reopened.
    /// </summary>
    private int shows;

    public PopupConfirm Show(string message, Action OnActionYes)
    {
        return Show(message, OnActionYes, null);
    }

    public PopupConfirm Show(string message, Action OnActionYes, Action OnActionNo)
    {
        shows++;
        fade.gameObject.SetActive(true);
        fade.PlayForward();
        popup.gameObject.SetActive(true);
        popup.PlayForward();

        txtMessage.text = message;
        // A null argument keeps whatever callback an earlier Show stored.
        if (OnActionYes != null)
        {
            this.OnActionYes = OnActionYes;
        }
        if (OnActionNo != null)
        {
            this.OnActionNo = OnActionNo;
        }
        return this;
    }

    public void HideButtonYes()
    {
        ButtonYes.SetActive(false);
        GridButton.Reposition();
    }

    public void HideButtonNo()
    {
        ButtonNo.SetActive(false);
        GridButton.Reposition();
    }

    public void HideButton()
    {
        HideButtonYes();
        HideButtonNo();
    }

    public void OnClickYes()
    {
        if (OnActionYes != null)
        {
            OnActionYes();
        }
        Hide();
    }

    public void OnClickNo()
    {
        if (OnActionNo != null)
        {
            OnActionNo();
        }
        Hide();
    }

    void Hide()
    {
        // The objects stay active for 0.5 s so the reverse tweens can play before they are
        // deactivated, unless the popup is shown again meanwhile.
        fade.PlayReverse();
        popup.PlayReverse();
        // Example: if shows is 3 here and Show runs again within the delay, shows becomes 4 and
        // the delayed callback returns early.
        int shown = shows;
        Run.After(0.5f, () => {
            if (shown != shows)
            {
                return;
            }
            fade.gameObject.SetActive(false);
            popup.gameObject.SetActive(false);
        });
    }
}
