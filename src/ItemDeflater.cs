/*
 * On a Player collision, shrinks the ball through Bounce.Deflater.
 */
using Rooster;
using UnityEngine;

public class ItemDeflater : DAOBase
{
    public override void OnCollisionEnter2D(Collision2D col)
    {
        if(col.collider.CompareTag("Player"))
        {
            SingletonGame<Bounce>.Instance.Deflater();
        }
    }
}
