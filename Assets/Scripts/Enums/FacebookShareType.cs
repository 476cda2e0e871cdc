/// <summary>
/// Share kinds numbered 1 to 4; no member has the value zero.
/// </summary>
public enum FacebookShareType
{
    HeroCard = 1,
    NEW_HERO = 2,
    shareDialogProperty = 3,
    WeekReward = 4,
}
