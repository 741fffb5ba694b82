// The direction the ball rolls
public enum DirectionBounce
{
    /// <summary>
    /// Left is 0, so a default DirectionBounce value means Left.
    /// </summary>
    Left,
    Right
}
