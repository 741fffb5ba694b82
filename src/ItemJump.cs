/*
 * On a Player collision, starts the high jump through Bounce.JumpSupport.
 */
using Rooster;
using UnityEngine;

public class ItemJump : DAOBase 
{
    public override void OnCollisionEnter2D(Collision2D col)
    {
        if(col.collider.CompareTag("Player"))
        {
            SingletonGame<Bounce>.Instance.JumpSupport();
        }
    }
}
