/*
 * One on-screen countdown shared by all power-ups. StartTimer shows the bar, resets it to 8
 * seconds and adds the caller's action to a combined delegate. A coroutine shrinks the clipped
 * sprite every 0.05 s. At zero it clears the delegate, runs the actions, restores the full bar and
 * hides it.
 */
using System.Collections;
using System.Collections.Generic;
using Rooster;
using UnityEngine;

public class TimerBar : SingletonGame<TimerBar>
{
    private float totalTime = 8;
    private tk2dClippedSprite clipSprite;
    private Rect rect;
    private float currentTime;
    private MeshRenderer mesh;
    private System.Action onFinish;

    private void Start()
    {
        clipSprite = GetComponent<tk2dClippedSprite>();
        mesh = GetComponent<MeshRenderer>();
        rect = new Rect(0, 0, 1, 1);
        currentTime = totalTime;
        mesh.enabled = false;
    }

    public void StartTimer(System.Action onFinish)
    {
        mesh.enabled = true;
        // A restarted timer runs the full time again and ends every power-up still running.
        currentTime = totalTime;
        // Actions add up, so Speed then Gravity both end when the restarted countdown ends.
        this.onFinish += onFinish;
        // Stopping by name keeps one countdown running, and it is given the combined delegate.
        StopCoroutine("UpdateTimer");
        StartCoroutine("UpdateTimer", this.onFinish);
    }

    private IEnumerator UpdateTimer(System.Action onFinish)
    {
        while (true)
        {
            yield return new WaitForSeconds(0.05f);
            currentTime -= 0.05f;
            // The width is the fraction left; for example, 4 s left of 8 gives 0.5.
            rect.width = currentTime / totalTime;
            clipSprite.ClipRect = rect;

            if (currentTime <= 0)
            {
                // The field is cleared before the passed copy runs, so the next StartTimer begins
                // a new chain.
                this.onFinish = null;
                if (onFinish != null)
                {
                    onFinish();
                }
                currentTime = totalTime;
                rect.width = 1;
                clipSprite.ClipRect = rect;
                mesh.enabled = false;
                StopCoroutine("UpdateTimer");
            }
        }
    }
}
