/// <summary>
/// Holds the notification names shared by the PVP code: PVPModule registers commands for some of
/// them and PVPMediator listens for others, so each constant is the key both sides must agree on.
/// Several values differ from their constant names, such as UPADAE_PVP_PANEL_INFO holding
/// "UPADAE_PVP_PANEL", PVP_RECHARGE holding "PVP_TIME_RECHARGE" and ENTER_PVP_DOTA holding
/// "ENGER_PVP_DOTA", so code should use the constants rather than typed strings. Values must stay
/// distinct, since two constants with one value would be handled as the same notification.
/// </summary>
public class PVPNote
{
	//PVP
	public const string SHOW_PVP_PANEL                 = "SHOW_PVP_PANEL";
	public const string HIDE_PVP_PANEL                 = "HIDE_PVP_PANEL";
	public const string UPDATE_PVP_PANEL               = "UPDATE_PVP_PANEL";

	public const string SHOW_PVP_RANK_PANEL            = "SHOW_PVP_RANK_PANEL";
	public const string HIDE_PVP_RANK_PANEL            = "HIDE_PVP_RANK_PANEL";
	public const string UPDATE_PVP_RANK_PANEL          = "UPDATE_PVP_RANK_PANEL";
	
	public const string SHOW_PVP_REWARD_PANEL          = "SHOW_PVP_REWARD_PANEL";
	public const string HIDE_PVP_REWARD_PANEL          = "HIDE_PVP_REWARD_PANEL";

	public const string GET_PVP_PANEL_INFO               = "GET_PVP_PANEL_INFO";
	public const string UPADAE_PVP_PANEL_INFO          = "UPADAE_PVP_PANEL";
	public const string UPDATE_PVP_TIMES          = "UPDATE_PVP_TIMES";

	public const string SHOW_PVP_PLAYERINFO_PANEL      = "SHOW_PVP_PLAYERINFO_PANEL";
	public const string HIDE_PVP_PLAYERINFO_PANEL      = "HIDE_PVP_PLAYERINFO_PANEL";
	public const string UPDATE_PVP_PLAYERINFO_PANEL    = "UPDATE_PVP_PLAYERINFO_PANEL";

	public const string GET_PVP_RECORD_PANEL_INFO      = "GET_PVP_RECORD_PANEL_INFO";

	public const string REQUEST_PVP_RECORD             = "REQUEST_PVP_RECORD";
	public const string REPLAY_PVP_RECORD              = "REPLAY_PVP_RECORD";

	public const string Get_PLAYER_PET_INFO				= "Get_PLAYER_PET_INFO";

	public const string SHOW_PVP_FIGHT_RECORD_PANEL    = "SHOW_PVP_FIGHT_RECORD_PANEL";
	public const string HIDE_PVP_FIGHT_RECORD_PANEL    = "HIDE_PVP_FIGHT_RECORD_PANEL";
	public const string UPDATE_PVP_FIGHT_RECORD_PANEL  = "UPDATE_PVP_FIGHT_RECORD_PANEL";

	public const string CHECK_CHALLENGE_TIME           = "CHECK_CHALLENGE_TIME";
	public const string SHOW_PVP_NOTICE_PANEL          = "SHOW_PVP_NOTICE_PANEL";
	public const string HIDE_PVP_NOTICE_PANEL          = "HIDE_PVP_NOTICE_PANEL";
	public const string SHOW_PVP_BUY_NOTICE				= "SHOW_PVP_BUY_NOTICE";

	public const string PVP_RECHARGE                   = "PVP_TIME_RECHARGE";
	
	public const string CHALLENGE_PLAYER               = "CHALLENGE_PLAYER";
	public const string ENTER_PVP_DOTA                 = "ENGER_PVP_DOTA";
	public const string RESET_PVP_DATA                 = "RESET_PVP_DATA";
	public const string SHARE_PVP_RECORD               = "SHARE_PVP_RECORD";
	public const string MAX_RANK_PANEL= "MAX_RANK_PANEL";
    public const string SHOW_PVP_ROB_PLAYER_INFO_PANEL = "SHOW_PVP_ROB_PLAYER_INFO_PANEL";
    public const string SHOW_PVP_INFO_PANEL = "SHOW_PVP_INFO_PANEL";
}
