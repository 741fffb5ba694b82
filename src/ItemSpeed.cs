/*
 * On a Player collision, starts the speed boost through Bounce.Speed.
 */
using Rooster;
using UnityEngine;

public class ItemSpeed : DAOBase 
{
    public override void OnCollisionEnter2D(Collision2D col)
    {
        if(col.collider.CompareTag("Player"))
        {
            SingletonGame<Bounce>.Instance.Speed();
        }
    }
}
