/// <summary>
/// The expedition team type, the same byte as FormationType.Expedition.
/// </summary>
public static class GuildDotaRealTeamType
{
    public const byte Expedition = FormationType.Expedition;
}
