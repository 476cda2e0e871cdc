public enum CostType
{
    Coin = 1,
    Diamond = 2,

    COIN = Coin,
    DIAMOND = Diamond,
}
