// fund ids of the growth-fund table; callers pass them both as ids and cast (int)
public static class GrowthFundType
{
    public const int fund_1 = 1;
    public const int fund_2 = 2;
}
