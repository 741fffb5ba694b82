/*
 * Level select screen. After 0.1 s it unlocks the first GetMaxLevel entries of itemList and locks
 * the rest, so a max level of 3 unlocks indices 0 to 2. Back returns to the menu after the click
 * sound.
 */
using System.Collections.Generic;
using DG.Tweening;
using Rooster;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MapManager : SingletonGame<MapManager>
{
	public const int MAX_LEVEL = 32;

    public GameObject itemLevel;
    public UIGrid gridMain;

    public List<MapItem> itemList;

    private void Start()
    {
        // Runs the delayed tween at normal speed.
        Time.timeScale = 1;
        DOTween.Sequence().AppendInterval(0.1f).AppendCallback(() =>
        {
            for (int i = 0; i < itemList.Count; i++)
            {
                MapItem mapItem = itemList[i];

                if (i < GameSharedPref.GetMaxLevel())
                {
                    mapItem.SetLevel(i, false);
                }
                else
                {
                    mapItem.SetLevel(i, true);
                }
            }
        });
    }

    public void OnClickBack()
    {
        SoundManager.Instance.PlaySound("click", 0.1f, () =>
        {
            SceneManager.LoadScene("MenuScene");
        });
    }
}
