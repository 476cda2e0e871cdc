/// <summary>
/// Lottery data kinds valued 1 to 3; zero has no name.
/// </summary>
public enum LotteryDataType
{
    COIN = 1,
    DIAMOND = 2,
    SPECIAL = 3,
}
