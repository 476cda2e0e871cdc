/// <summary>
/// Lottery item kinds; only Lottery, value 1, is defined.
/// </summary>
public enum LotteryItemType
{
    Lottery = 1,
}
