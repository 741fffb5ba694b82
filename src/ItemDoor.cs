/*
 * Wins the level on a Player collision only after OpenDoor, which LevelManager calls once every
 * coin is collected.
 */
using Rooster;
using UnityEngine;

public class ItemDoor : DAOBase
{
    private bool isOpen = false;

	public void OpenDoor()
    {
        isOpen = true;
        DAOanim.Play();
    }

    public override void OnCollisionEnter2D(Collision2D col)
    {
        if(col.collider.CompareTag("Player") && isOpen)
        {
            SingletonGame<LevelManager>.Instance.Win();
        }
    }
}
