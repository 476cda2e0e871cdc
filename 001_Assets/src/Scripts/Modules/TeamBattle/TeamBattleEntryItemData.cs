/// <summary>
/// Per-row chapter id, server record (null when unopened) and openability.
/// </summary>
public class TeamBattleEntryItemData
{
    public NetProtocol.GetTeamCopyDataDown teamCopyData;
    public int chapterId;
    public bool canOpen;
}
