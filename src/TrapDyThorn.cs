/*
 * Moving thorn. After timeStart seconds it follows its HOPath points relative to its start, back
 * and forth without end at a constant pace. It kills the ball on a Player trigger.
 */
using DG.Tweening;
using Holoville.HOTween.Path;
using Rooster;
using UnityEngine;

public class TrapDyThorn : DAOBase
{
    public float timeStart;
    public float speed;

    private HOPath path;

    private void Start()
    {
        path = GetComponent<HOPath>();

        Run.After(timeStart, () =>
        {
            // speed is the tween duration in seconds for one pass along the path.
            trans.DOPath(path.Points, speed, PathType.Linear, PathMode.Ignore).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo).SetRelative();
        });
    }

    public override void OnTriggerEnter2D(Collider2D col)
    {
        if(col.CompareTag("Player"))
        {
            SingletonGame<Bounce>.Instance.Death();
        }
    }
}
