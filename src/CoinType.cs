/// <summary>
/// Two coin kinds; Small is zero, so an unset CoinType reads as Small.
/// </summary>
public enum CoinType
{
    Small,
    Big
}
