// MutualDotaData.DotaReward.type values (1 coin, 2 exp, 3 item)
public static class DropType
{
    public const byte ItemType = 3;
}
