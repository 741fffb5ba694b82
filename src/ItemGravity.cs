/*
 * On a Player collision, starts reversed gravity through Bounce.Gravity.
 */
using Rooster;
using UnityEngine;

public class ItemGravity : DAOBase
{
    public override void OnCollisionEnter2D(Collision2D col)
    {
        if(col.collider.CompareTag("Player"))
        {
            SingletonGame<Bounce>.Instance.Gravity();
        }
    }
}
