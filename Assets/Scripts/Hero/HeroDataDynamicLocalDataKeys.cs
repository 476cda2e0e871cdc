// PlayerPrefs team keys (HeroManager team types) of the guild teams: the defence teams edited in the guild and the attack rounds
public static class HeroDataDynamicLocalDataKeys
{
    public const int GuildTeamIndexKey = FormationType.Guild;
    public const int EditTeamIndexKey = FormationType.MineGuild;
}
