/// <summary>
/// Announcement kinds, values 1 to 8; the default zero value has no name.
/// </summary>
public enum AnnouncementType
{
    FREEHERO = 1,
    FIREBATTLE = 2,
    MONEYSHOP = 3,
    FREELOTTERY = 4,
    ONLINEARENA = 5,
    GUILD = 6,
    URL = 7,
    DETAIL = 8,
}
