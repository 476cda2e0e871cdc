/// <summary>
/// Names of the lottery notifications; each constant's value is its own name as a string.
/// GET_LOTTERY_DATA, BUY_LOTTERY_GOODS and GET_INTERSTELLAR_LOTTERY_DATE are registered to
/// LotteryCmd by LotteryModule. Each of the other seventeen is listed in LotteryMediator's
/// interests. Renaming a value changes which handler receives it.
/// </summary>
public class LotteryNotes
{
    public LotteryNotes() {}
    public const string SHOW_LOTTERY = "SHOW_LOTTERY";
    public const string HIDE_LOTTERY = "HIDE_LOTTERY";
    public const string UPDATE_LOTTERY = "UPDATE_LOTTERY";
    public const string SHOW_LOTTERYGOODS = "SHOW_LOTTERYGOODS";
    public const string HIDE_LOTTERYGOODS = "HIDE_LOTTERYGOODS";
    public const string SHOW_SOULBOX = "SHOW_SOULBOX";
    public const string HIDE_SOULBOX = "HIDE_SOULBOX";
    public const string SHOW_INTERSTELLAR_LOTTERY = "SHOW_INTERSTELLAR_LOTTERY";
    public const string HIDE_INTERSTELLAR_LOTTERY = "HIDE_INTERSTELLAR_LOTTERY";
    public const string UPDATE_INTERSTELLAR_LOTTERY = "UPDATE_INTERSTELLAR_LOTTERY";
    public const string GET_INTERSTELLAR_LOTTERY_DATE = "GET_INTERSTELLAR_LOTTERY_DATE";
    public const string GET_LOTTERY_DATA = "GET_LOTTERY_DATA";
    public const string BUY_LOTTERY_GOODS = "BUY_LOTTERY_GOODS";
    public const string BUY_LOTTERY_GOODS_AGAIN = "BUY_LOTTERY_GOODS_AGAIN";
    public const string SHOW_GOLD_LOTTERY = "SHOW_GOLD_LOTTERY";
    public const string CENTER_ON_CLICK_LOTTERY = "CENTER_ON_CLICK_LOTTERY";
    public const string SHOW_LOTTERY_HERO_TIPS = "SHOW_LOTTERY_HERO_TIPS";
    public const string HIDE_LOTTERY_HERO_TIPS = "HIDE_LOTTERY_HERO_TIPS";
    public const string SHOW_LOTTERY_HOT_HERO = "SHOW_LOTTERY_HOT_HERO";
    public const string HIDE_LOTTERY_HOT_HERO = "HIDE_LOTTERY_HOT_HERO";
}
