/*
 * Spawns the ball from the pool at this point, gives it to the camera, and enlarges it when the
 * type is Big.
 */
using Rooster;
using UnityEngine;

public class BounceBeginPoint : DAOBase
{
    public BounceBeginType bounceBeginType;

    private void Start()
    {
        Bounce bounce = PoolUtils.Spawn<Bounce>("Bounce", trans.position, Quaternion.identity);
        SingletonGame<APCamera>.Instance.SetBounce(bounce.transform);

        if (bounceBeginType == BounceBeginType.Big)
        {
            bounce.Pumper();
        }
    }
}
