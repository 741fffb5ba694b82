/*
 * Spike that kills the ball through Bounce.Death on a Player collision.
 */
using Rooster;
using UnityEngine;

public class TrapSpike : DAOBase
{
    public override void OnCollisionEnter2D(Collision2D col)
    {
        if(col.collider.CompareTag("Player"))
        {
            SingletonGame<Bounce>.Instance.Death();
        }
    }
}
