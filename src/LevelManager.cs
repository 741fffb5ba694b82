/*
 * Runs a level's progress. Start clamps the camera to the Point2-tagged object, spawns one HUD
 * coin icon per Coin-tagged object into GameManager's grid, and starts a seconds counter. Each
 * UpdateCoin removes one icon and opens the door when none remain. Lose and Win stop the counter
 * and show their popup.
 */
using System.Collections;
using System.Collections.Generic;
using Rooster;
using UnityEngine;

public class LevelManager : SingletonGame<LevelManager>
{
    private List<Transform> coinList;
    private ItemDoor door;
    public int totalTime;

    private void Start()
    {
        coinList = new List<Transform>();
        door = FindObjectOfType<ItemDoor>();

        SingletonGame<APCamera>.Instance.SetClampCamera(GameObject.FindGameObjectWithTag("Point2").transform.position);
        ShowCoin();
        StartCoroutine("StartTimer");
    }

    private IEnumerator StartTimer()
    {
        while(true)
        {
            yield return new WaitForSeconds(1);
            // Counts whole seconds since Start, until StopAllCoroutines in Lose or Win.
            totalTime += 1;
        }
    }

    private void ShowCoin()
    {
        GameObject[] coins = GameObject.FindGameObjectsWithTag("Coin");
        if (coins.Length > 0)
        {
            for (int i = 0; i < coins.Length; i++)
            {
                // Spawned at this object's position, then placed by the grid.
                Transform child = PoolUtils.Spawn("Coin", transform.position, Quaternion.identity);
                SingletonGame<GameManager>.Instance.SetParentCoinGrid(child);
                coinList.Add(child);
            }
        }
    }

    public void UpdateCoin()
    {
        SoundManager.Instance.PlaySound("coin");
        // Removes the oldest icon; the list must not be empty, or indexing [0] throws.
        PoolUtils.Despawn(coinList[0]);
        coinList.RemoveAt(0);

        SingletonGame<GameManager>.Instance.RepositionGrid();
        if (coinList.Count == 0)
        {
            door.OpenDoor();
        }
    }

    public void Lose()
    {
        StopAllCoroutines();
        SingletonGame<GameUIManager>.Instance.ShowPopupLose();
    }

    public void Win()
    {
        StopAllCoroutines();
        SingletonGame<GameUIManager>.Instance.ShowPopupWin();
    }
}
