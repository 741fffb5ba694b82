// 弹跳起点类型枚举
public enum BounceBeginType
{
    /// <summary>
    /// Small is 0, so an unset BounceBeginType field reads as Small.
    /// </summary>
    Small,
    Big
}
