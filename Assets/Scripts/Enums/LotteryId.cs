/// <summary>
/// Six lottery ids, valued 1 to 6, each distinct.
/// </summary>
public enum LotteryId
{
    GOLD = 1,
    MYSTERY = 2,
    SPECIAL = 3,
    BuySoul = 4,
    LimitedHero = 5,
    INTERSTELLAR_ITEM_SINGLE = 6,
}
