// How the ball starts a level
public enum BounceBeginType
{
    /// <summary>
    /// Small is 0, so an unset BounceBeginType field reads as Small.
    /// </summary>
    Small,
    Big
}
