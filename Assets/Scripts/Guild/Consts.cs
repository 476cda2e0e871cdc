// guild notification names as GuildProxy reads them (N_ + the GuildNotes name the mediators listen to)
public static class Consts
{
    /// <summary>
    /// Each value is the GuildNotes string itself, fixed at compile time. A note sent under an N_
    /// name therefore reaches mediators that listen by the GuildNotes name. A changed GuildNotes
    /// string carries over here on the next build.
    /// </summary>
    public const string N_APPLIED_GUILDS_DATA = GuildNotes.APPLIED_GUILDS_DATA;
    public const string N_APPLIED_MEMBER_DATA = GuildNotes.APPLIED_MEMBER_DATA;
    public const string N_BE_REMOVED_FROM_GUILD = GuildNotes.BE_REMOVED_FROM_GUILD;
    public const string N_CANEL_JOIN_GUILD_SUCCESS = GuildNotes.CANEL_JOIN_GUILD_SUCCESS;
    public const string N_FIGHT_STATISTICS_DATA = GuildNotes.FIGHT_STATISTICS_DATA;
    public const string N_GEI_GUILD_PLAYER_INFO = GuildNotes.GEI_GUILD_PLAYER_INFO;
    public const string N_GUILD_FIGHT_INFO_DATA = GuildNotes.GUILD_FIGHT_INFO_DATA;
    /// <summary>
    /// Each N_ constant copies exactly one member, so two of them share a value only when their
    /// source members do.
    /// </summary>
    public const string N_GUILD_PLAYER_RANK_DATA = GuildNotes.GUILD_PLAYER_RANK_DATA;
    public const string N_GUILD_RANK_DATA = GuildNotes.GUILD_RANK_DATA;
    public const string N_HIDE_GUILD_SETTINGS = GuildNotes.HIDE_GUILD_SETTINGS;
    public const string N_JOIN_GUILD_FAILED = GuildNotes.JOIN_GUILD_FAILED;
    public const string N_JOIN_GUILD_SUCCESS = GuildNotes.JOIN_GUILD_SUCCESS;
    public const string N_QUIT_GUILD_SUCCESS = GuildNotes.QUIT_GUILD_SUCCESS;
    public const string N_SET_GUILD_APPLY_MODE = GuildNotes.SET_GUILD_APPLY_MODE;
    public const string N_SHOW_ALL_GUILD_LIST = GuildNotes.SHOW_ALL_GUILD_LIST;
    public const string N_SHOW_DISTRIBUTION_RECORD_PANEL = GuildNotes.SHOW_DISTRIBUTION_RECORD_PANEL;
    /// <summary>
    /// This one takes its string from ChatNotes, not GuildNotes, so it reaches whatever listens for
    /// that chat note.
    /// </summary>
    public const string N_SHOW_FIGHT_REPLAY_PANEL = ChatNotes.SHOW_FIGHT_REPLAY_PANEL;
    public const string N_SHOW_GUILD_INFO_PANEL = GuildNotes.SHOW_GUILD_INFO_PANEL;
    public const string N_SHOW_GUILD_MOTIFY_FRAME = GuildNotes.SHOW_GUILD_MOTIFY_FRAME;
    public const string N_SHOW_GUILD_ROB_PLAYER_INFO_PANEL = GuildNotes.SHOW_GUILD_ROB_PLAYER_INFO_PANEL;
    public const string N_SHOW_MERCENARY_DETAIL_PANEL = GuildNotes.SHOW_MERCENARY_DETAIL_PANEL;
    public const string N_SHOW_TEAM_BATTLE_ENTRY_PANEL = GuildNotes.SHOW_TEAM_BATTLE_ENTRY_PANEL;
    /// <summary>
    /// Renaming or removing any source member stops this class from compiling, which keeps the two
    /// lists in step.
    /// </summary>
    public const string N_UPDATE_EDITOR_GUILD_FIGHT_TEAM = GuildNotes.UPDATE_EDITOR_GUILD_FIGHT_TEAM;
    public const string N_UPDATE_GUILD_DATA_ACTIVE = GuildNotes.UPDATE_GUILD_DATA_ACTIVE;
    public const string N_UPDATE_GUILD_POWER = GuildNotes.UPDATE_GUILD_POWER;
    public const string N_UPDATE_GUILD_SETTINGS = GuildNotes.UPDATE_GUILD_SETTINGS;
    public const string N_UPDATE_MANUAL_ALLOCATION_PANEL = GuildNotes.UPDATE_MANUAL_ALLOCATION_PANEL;
    public const string N_UPDATE_TEAM_BATTLE_ENTRY_PANEL = GuildNotes.UPDATE_TEAM_BATTLE_ENTRY_PANEL;
}
