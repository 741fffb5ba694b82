/*
 * Opens popups over the game: each Show method activates the shared root and block, then the
 * popup's own object, and only then calls that popup's Show, so its tweens start on an active
 * object. Start hooks the pause button to the settings popup.
 */
using UnityEngine;
using Rooster;

public class GameUIManager : SingletonGame<GameUIManager>
{
    public GameObject UIRoot;
    public GameObject block;
    [Header("Danh sách popup")]
    public GameObject popupWin;
    public GameObject popupLose;
    public GameObject popupSettings;
    public tk2dButton buttonPause;

    void Start()
    {
        buttonPause.ButtonDownEvent += OnClickPause;
    }

    void ShowRoot()
    {
        UIRoot.SetActive(true);
        block.SetActive(true);
    }

    void HideRoot()
    {
        UIRoot.SetActive(false);
        block.SetActive(false);
    }

    public void ShowPopupWin()
    {
        ShowRoot();
        popupWin.SetActive(true);

        PopupWin.Instance.Show();
    }

    public void ShowPopupLose()
    {
        ShowRoot();
        popupLose.SetActive(true);
        PopupLose.Instance.Show();
    }

    public void ShowPopupSettings()
    {
        ShowRoot();
        popupSettings.SetActive(true);
        PopupSettings.Instance.Show();
    }

    public void HidePopupSettings()
    {
        // Reached from PopupSettings.Hide once its close tweens have had time to play.
        HideRoot();
        popupSettings.SetActive(false);
    }

    void OnClickPause(tk2dButton source)
    {
        ShowPopupSettings();
    }
}
