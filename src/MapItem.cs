/*
 * One level button on the map. SetLevel shows the 1-based number and either locks the button or
 * leaves it active. Clicking an unlocked button stores its level and loads the game scene after
 * the click sound.
 */
using Rooster;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MapItem : MonoBase
{
    private UISprite spriteMain;
    public UILabel txtLevel;
    public GameObject lockSprite;
    private bool isLock = false;

    private int level = 0;

    public void SetLevel(int i, bool isLock)
    {
        if (spriteMain == null)
        {
            // Looked up on the first call and reused afterwards.
            spriteMain = GetComponent<UISprite>();
        }

        txtLevel.text = (i + 1).ToString();
        this.isLock = isLock;
        // Stored 1-based; for example, index 0 becomes level 1, the same as the label.
        level = i + 1;
        if (isLock)
        {
            txtLevel.gameObject.SetActive(false);
            spriteMain.spriteName = "btn_disable";
            lockSprite.SetActive(true);
        }
        else
        {
            lockSprite.SetActive(false);
        }
    }

    public void OnClick()
    {
        if (!isLock)
        {
            GameSharedPref.SetCurrentLevel(level);
            SoundManager.Instance.PlaySound("click", 0.1f, () =>
            {
                SceneManager.LoadScene("MainGameScene");
            });
        }
    }
}
