/*
 * On a Player collision, enlarges the ball through Bounce.Pumper.
 */
using Rooster;
using UnityEngine;

public class ItemPumper : DAOBase
{
    public override void OnCollisionEnter2D(Collision2D col)
    {
        if(col.collider.CompareTag("Player"))
        {
            SingletonGame<Bounce>.Instance.Pumper();
        }
    }
}
