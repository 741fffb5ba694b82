/*
 * Trigger that gives one extra life and destroys itself, so it works once.
 */
using Rooster;
using UnityEngine;

public class ItemLife : DAOBase
{
    public override void OnTriggerEnter2D(Collider2D col)
    {
        if(col.CompareTag("Player"))
        {
            SingletonGame<GameManager>.Instance.UpdateLife(1, null);
            Destroy(gameObject);
        }
    }
}
