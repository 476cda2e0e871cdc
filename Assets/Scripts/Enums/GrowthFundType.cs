public enum GrowthFundType
{
    fund_1 = 1,
    fund_2 = 2,
}
