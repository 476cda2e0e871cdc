public enum CostType
{
    Coin = 1,
    Diamond = 2,

    COIN = Coin,
    DIAMOND = 5, // a goods' costType (LotteryGoodsTpl); Diamond is the lottery's type
}
