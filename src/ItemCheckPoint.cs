/*
 * On the first Player contact only, plays a sound, moves the ball's respawn point here and swaps
 * the sprite.
 */
using Rooster;
using UnityEngine;

public class ItemCheckPoint : DAOBase
{
    private bool hasAction = false;

    public override void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag("Player") && !hasAction)
        {
            SoundManager.Instance.PlaySound("checkpoint");
            hasAction = true;
            SingletonGame<Bounce>.Instance.SetCheckPoint(trans.position);
            DAOtkSprite.SetSprite("atlas/3");
        }
    }
}
