/*
 * Main menu. Start can wipe saved data, hooks the four tk2d buttons, and on a first run saves the
 * max level and three lives and turns music and sound on. It then matches the music and sound
 * button sprites to their state, shows the banner and starts the music. Play opens the map, Music
 * and Sound toggle audio, Rank shows the leaderboards, and Escape asks before quitting.
 */
using Rooster;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuManager : SingletonGame<MenuManager>
{
    public tk2dButton btnPlay;
    public tk2dButton btnMusic;
    public tk2dButton btnSound;
    public tk2dButton btnRank;
    public GameObject block;
    public bool clearData;

    private void Start()
    {
        if(clearData)
        {
            // With clearData set in the inspector, every start deletes all PlayerPrefs.
            PlayerPrefs.DeleteAll();
        }
        Time.timeScale = 1;
        btnPlay.ButtonDownEvent += OnClickPlay;
        btnMusic.ButtonDownEvent += OnClickMusic;
        btnSound.ButtonDownEvent += OnClickSound;
        btnRank.ButtonDownEvent += OnClickRank;

        if (GameSharedPref.IsFirst())
        {
            GameSharedPref.SetMaxLevel();
            GameSharedPref.SetLife(3);
            SoundManager.Instance.MusicOn();
            SoundManager.Instance.SoundOn();
            // Marked last, after all first-run values are stored.
            GameSharedPref.SetFirst();
        }

        // The sprite names pick the enabled or disabled look of each toggle.
        SoundManager.Instance.StartMusic_ToolKit2D(btnMusic.GetComponent<tk2dSprite>(), "btn_2", "btn_disable");
        SoundManager.Instance.StartSound_Toolkit2D(btnSound.GetComponent<tk2dSprite>(), "btn_2", "btn_disable");

        SingletonGame<AdsManager>.Instance.ShowBanner();

        SoundManager.Instance.PlayMusic("music");
    }

    public void OnClickPlay(tk2dButton btn)
    {
        // The scene loads from the sound's callback, so the click is heard first.
        SoundManager.Instance.PlaySound("click", 0.1f, () =>
        {
            SceneManager.LoadScene("MapScene");
        });
    }

    public void OnClickMusic(tk2dButton btn)
    {
        SoundManager.Instance.PlaySound("click");
        SoundManager.Instance.ButtonMusic_Toolkit2D(btnMusic.GetComponent<tk2dSprite>(), "btn_2", "btn_disable");
        SoundManager.Instance.PlayMusic("music");
    }

    public void OnClickSound(tk2dButton btn)
    {
        SoundManager.Instance.PlaySound("click");
        SoundManager.Instance.ButtonSound_Toolkit2D(btnSound.GetComponent<tk2dSprite>(), "btn_2", "btn_disable");
    }

    public void OnClickRank(tk2dButton btn)
    {
        SoundManager.Instance.PlaySound("click");
        SingletonGame<GPSManager>.Instance.AuthenticateAndShowLeaderBoard();
    }

    private void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            // block stays visible while the popup is open, and either answer hides it again.
            block.SetActive(true);
            SingletonGame<PopupConfirm>.Instance.Show("Exit Game",
            () =>
            {
                block.SetActive(false);
                Application.Quit();
            },
            () =>
            {
                block.SetActive(false);
            });
        }
    }
}
