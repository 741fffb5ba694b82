/*
 * Holds a level's life counter. Awake loads the current level's prefab and prepares ads, and Start
 * sets three lives. UpdateLife adds a change, then either ends the level through LevelManager.Lose
 * or runs the caller's callback.
 */
using Rooster;
using TMPro;
using UnityEngine;

public class GameManager : SingletonGame<GameManager>
{
    public TextMeshPro txtLife;
    public UIGrid coinGrid;
    [HideInInspector]
    public int totalLife;

    private void Awake()
    {
        PrefabUtils.LoadPrefab("Level" + GameSharedPref.GetCurrentLevel(), true);
        SingletonGame<AdsManager>.Instance.HideBanner();
        SingletonGame<AdsManager>.Instance.RequestInterstitial();
    }

    private void Start()
    {
        totalLife = 3;
        txtLife.text = totalLife.ToString();
        SoundManager.Instance.StopAllMusic();
    }

    public void UpdateLife(int life, System.Action callback)
    {
        SoundManager.Instance.PlaySound("life");
        totalLife += life;

        // For example, 1 life with -1 gives 0: the ball is despawned and the callback, such as
        // Death's respawn, never runs.
        if (totalLife <= 0)
        {
            PoolUtils.Despawn(SingletonGame<Bounce>.Instance.transform);
            SingletonGame<LevelManager>.Instance.Lose();
            txtLife.text = totalLife.ToString();
        }
        else
        {
            txtLife.text = totalLife.ToString();
            if (callback != null)
            {
                callback();
            }
        }
    }

    public void SetParentCoinGrid(Transform child)
    {
        child.parent = coinGrid.transform;
        coinGrid.Reposition();
    }

    public void RepositionGrid()
    {
        coinGrid.Reposition();
    }
}
