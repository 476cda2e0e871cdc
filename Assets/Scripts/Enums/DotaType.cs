/// <summary>
/// Match kinds 1 to 10, then 99; the default zero value is unnamed.
/// </summary>
public enum DotaType
{
    Normal = 1,
    Elite = 2,
    Activity = 3,
    Prediction = 4,
    TeamCopy = 5,
    Expedition = 6,
    PVP = 7,
    GuildDota = 8,
    Snatch = 9,
    Replay = 10,
    Toturial = 99,
}
