/// <summary>
/// Reward kinds with the values 3 and 4 only; other values are unnamed.
/// </summary>
public enum RewardType
{
    EQUIP = 3,
    Energy = 4,
}
