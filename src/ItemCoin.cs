/*
 * Ring trigger that counts toward the level's coins. A small ring touched while the ball is pumped
 * only becomes a trigger on layer 0. Its hasAction stays false, so a later unpumped pass still
 * collects it. A collected ring moves to layer 9, shows a disabled sprite and calls UpdateCoin
 * once.
 */
using Rooster;
using UnityEngine;

public class ItemCoin : DAOBase
{
    public CoinType coinType;
    public tk2dSprite childSprite;
    private bool hasAction = false;

    public override void OnTriggerEnter2D(Collider2D col)
    {
        if(col.CompareTag("Player") && !hasAction)
        {
            if(coinType == CoinType.Small)
            {
                if(SingletonGame<Bounce>.Instance.IsPumper())
                {
                    DAOboxCollider.isTrigger = true;
                    gameObject.layer = 0;
                }
                else
                {
                    DAOboxCollider.isTrigger = true;
                    gameObject.layer = 9;
                    DAOtkSprite.SetSprite("ring_big_top_disable");
                    childSprite.SetSprite("ring_big_top_disable");
                    hasAction = true;
                    SingletonGame<LevelManager>.Instance.UpdateCoin();
                }
            }
            else if(coinType == CoinType.Big)
            {
                DAOboxCollider.isTrigger = true;
                gameObject.layer = 9;
                DAOtkSprite.SetSprite("ring_big_top_disable_max");
                childSprite.SetSprite("ring_big_top_disable_max");
                hasAction = true;
                SingletonGame<LevelManager>.Instance.UpdateCoin();
            }
        }
    }
}
