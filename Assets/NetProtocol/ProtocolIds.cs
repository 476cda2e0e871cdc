/*
 * Names protocol ids with constants grouped in enums and static classes across three namespaces,
 * so callers refer to an id by name instead of a literal. An id can appear under more than one
 * name, in one type or across types: 30047 is both C2S_GUILD_RESET_FIGHT and
 * S2C_GUILD_RESET_SUCCESS, and 35001 is both ProtocolConfig.Code.ACTIVITYACTIVITY_LIST and
 * ProtocolCmd.UPDATE_ACTIVITY. Members of different enum types are distinct types, so comparing
 * them with each other or with an int code needs a cast.
 */
using System;

// Protocol ids named by enums. Each member carries the id of the [Cmd] class whose Up/Down types its callers
// use; a protocol named by two enums has one id.
namespace Basic.Net
{
    /// <summary>
    /// Request ids; 65002 is the id of Send_enter_server_listCmd in LoginProtocol.cs.
    /// </summary>
    public enum UpId
    {
        PlatformLogin = 10002,
        CreatRole = 10003,
        EnterGame = 10004,
        GetEnterServerList = 65002,
    }

    public enum ProtoID
    {
        C2S_GUILD_OPEN_WND = 30041,
        /// <summary>
        /// These two members share 30047. ToString or Enum.GetName on that value yields only one of
        /// the two names, and a switch cannot list both as separate cases.
        /// </summary>
        C2S_GUILD_RESET_FIGHT = 30047,
        S2C_GUILD_RESET_SUCCESS = 30047,
    }
}

namespace Basic.Managers
{
    public static class ProtocolConfig
    {
        /// <summary>
        /// 10007 and 65001 match the [Cmd] ids of OffLineCmd and ShowServerTipsCmd; 35001 to 35003
        /// repeat ProtocolCmd.UPDATE_ACTIVITY, UPDATE_NEW_ACTIVITY and CLAIM_ACTIVITY_REWARDS.
        /// </summary>
        public enum Code
        {
            PING = 10006,
            OFF_LINE_COMMAND = 10007,
            SHOW_SERVER_TIPS = 65001,
            PUSH_CLIENT_LOG = 66000,
            ACTIVITYACTIVITY_LIST = 35001,
            ACTIVITYACTIVITY_UPDATE = 35002,
            ACTIVITYCLAIM_REWARDS = 35003,
        }

        public enum Index
        {
            C21008 = 21008,
        }

        public enum TimeType
        {
            SECONDS = 1,
        }
    }

    /// <summary>
    /// 36000, 36002 and 36003 repeat ProtocolCmd's GET_FLASH_CARD_INFO, PRAY_FLASH_CARD and
    /// RECV_FLASH_CARD as values of another enum type.
    /// </summary>
    public enum Protocols
    {
        PT_ENTER_COPY_DATA = 12902,
        GET_FLASH_CARD_INFO = 36000,
        PRAY_FLASH_CARD = 36002,
        RECV_FLASH_CARD_MSG = 36003,
        GET_QTE_SKILL = 14000,
        SET_QTE_SKILL = 14001,
    }

    public enum EGameMsgType
    {
        C2WMailGetListReq = 19004,
    }
}

namespace NetProtocol
{
    /// <summary>
    /// These values match ProtocolCmd.GuildFightTime, GuildUpdateOppGuildSources and
    /// GetTeamCopyData.
    /// </summary>
    public enum PTDefine
    {
        GUILD_FIGHT_TIME_NOTICE = 30036,
        GUILD_UPDATE_OPP_RES = 30039,
        TEAMBATTLE_OPEN = 30300,
    }

    /// <summary>
    /// Every value in this enum is distinct, so a switch over it can name each member as its own
    /// case.
    /// </summary>
    public enum ProtocolCmd
    {
        LAST_LOGIN_WAY = 10008,
        SYSTEM_NOTICE = 10009,
        INFORMATION_PUSH_SERVICE = 10010,
        GUILD_ONESELF_INFO = 30000,
        GUILD_FIGHT_CANCEL_LOCKING = 30033,
        GUILD_FIGHT_STATISTICS = 30034,
        GUILD_FIGHT = 30035,
        GuildFightTime = 30036,
        GuildUpdatePower = 30037,
        GuildBeRemoved = 30038,
        GuildUpdateOppGuildSources = 30039,
        GuildGetAppliersNum = 30040,
        GuildOpenGuildFightPanelStatus = 30041,
        GuildFightStatus = 30042,
        GuildSetGuildApplyMode = 30043,
        GuildGetGuildApplyMode = 30044,
        GuildFightVideo = 30046,
        GuildRefreshPromotedEnemies = 30047,
        GetGuildTeam = 30100,
        GuildModifyName = 30106,
        EditorGuildTeam = 30107,
        ChangeGuildTeam = 30108,
        GuildAllMercenaried = 30201,
        GuildMercenaryDetailInfo = 30202,
        GuildDispatchMercenary = 30203,
        GuildRecallMercenary = 30204,
        GuildWarehouseDatas = 30206,
        GuildGetSpoilApplyPlayerList = 30207,
        GuildApplySpoil = 30208,
        GuildDistributionRecordData = 30209,
        GuildManualDistributorSpoil = 30211,
        GetTeamCopyData = 30300,
        GetTeamCopyDetailData = 30301,
        GetTeamCopyTurnData = 30302,
        LockTeamCopy = 30303,
        OpenTeamCopy = 30304,
        EnterTeamCopyFight = 30305,
        TeamCopyFightOver = 30306,
        UPDATE_ACHIEVEMENT = 31001,
        LING_ACHIEVEMENT = 31002,
        DIAN_ACHIEVEMENT = 31003,
        GET_TOTURIAL_PROCESS = 33001,
        COMPLETE_TOTURIAL = 33002,
        COVER_TOTURIAL = 33003,
        UPDATE_ACTIVITY = 35001,
        UPDATE_NEW_ACTIVITY = 35002,
        CLAIM_ACTIVITY_REWARDS = 35003,
        GET_FLASH_CARD_INFO = 36000,
        GET_FLASH_CARD_DAYS = 36001,
        PRAY_FLASH_CARD = 36002,
        RECV_FLASH_CARD = 36003,
        GET_SUPERLOTTERY_INFO = 37001,
        GET_SUPERLOTTERY_BONUS = 37002,
        SEND_SUPERLOTTERY_BET = 37003,
        OPEN_SUPERLOTTERY = 37004,
        SEND_SUPERLOTTERY_STATE = 37005,
        SEND_SUPERLOTTERY_IS_CLOSE = 37006,
        GET_SUPERLOTTERY_RESULT = 37007,
        GET_SUPERLOTTERY_REWARD = 37008,
        GET_QZONE_DATA = 38001,
        GET_QZONE_DAILY_GIFT = 38002,
        OPEN_YELLOW_VIP_NOVICE_GIFT_BOX = 38003,
        TreasureFight = 39005,
        /// <summary>
        /// 39006 is also ProtocolSpace.TreasureResult.
        /// </summary>
        TreasureFightResult = 39006,
        TreasureCheckHeroData = 39015,
    }

    public enum e_protocol
    {
        S_getGuildOneselfInfo = 30000,
        S_createNewGuild = 30001,
        S_applyGuild = 30002,
        S_cancelApplyGuild = 30003,
        S_getAllGuildList = 30004,
        S_quitGuild = 30007,
        S_transferGuildChairman = 30008,
        S_getGuildInfo = 30010,
        S_publishGuildNotice = 30012,
        S_getGuildMember = 30013,
        S_removeGuildMember = 30014,
        S_addGuildMember = 30015,
        S_appointMember = 30016,
        S_cancelMember = 30017,
        S_getMyApplyGuild = 30024,
        S_getGuildApplyMemberList = 30025,
        S_refusal_guild_member = 30026,
        S_getPlayerGuildInfo = 30027,
        /// <summary>
        /// Declared as an alias, so both names are 30027 and either can be used.
        /// </summary>
        S_getGuildPlayerInfo = S_getPlayerGuildInfo,
        S_getGuildFightInfo = 30030,
        S_attackOpponent = 30031,
        S_guild_fight_cancel_locking = 30033,
        S_guild_fight_statistics = 30034,
        S_attackPlayer = 30035,
        S_get_guild_fighTtime = 30036,
        S_set_guild_apply_mode = 30043,
        S_get_guild_fight_video = 30046,
        S_get_guild_team = 30100,
        S_guild_headFrame = 30103,
        S_get_guild_setting = 30104,
        S_set_guild_setting = 30105,
        S_editor_guild_team = 30107,
        S_change_guild_team = 30108,
        S_guild_battle = 30202,
        S_guild_dispatch = 30203,
        S_guild_recall = 30204,
        S_search_guild = 30205,
        S_get_spoils = 30206,
        S_get_distribution_record = 30209,
        S_get_team_copy_data = 30300,
        S_open_team_copy = 30304,
        S_getGuildRank = 21002,
        S_getPlayerGuildRank = 21003,
        S_get_guild_active_rank = 21013,
        S_get_guild_packet = 21014,
        S_get_player_rob_info_packet = 21015,
    }

    /// <summary>
    /// Repeats ProtocolCmd's values 37001–37003 and 37005–37008 under this enum's own names; 37004
    /// has no member here.
    /// </summary>
    public enum ProtocolConst
    {
        GET_SUPERLOTTERY_INFO = 37001,
        GET_SUPERLOTTERY_BOUNS = 37002,
        GET_SUPERLOTTERY_BET = 37003,
        GET_SUPERLOTTERY_STATE = 37005,
        GET_SUPERLOTTERY_IS_OPEN = 37006,
        GET_SUPERLOTTERY_RESULT = 37007,
        GET_SUPERLOTTERY_REWARD = 37008,
    }

    /// <summary>
    /// Const ints compare with an int code directly, unlike the enum members above. C_MSG_READ and
    /// C_MINE_CAPTURE_OTHER_BATTLE equal the [Cmd] ids of Msg_readCmd and TreasureFightRecordCmd.
    /// </summary>
    public static class Protocol
    {
        public const int Expedition_Fight = 26004;
        public const int C_MSG_READ = 28007;
        public const int C_GUILD_GUILD_FIGHT_INFO = 30030;
        public const int C_MINE_CAPTURE_OTHER_BATTLE = 39010;

        /// <summary>
        /// A nested type, distinct from Basic.Net.Protocol.GlobalError even though both define NONE
        /// = 0, so code must name the one it means.
        /// </summary>
        public enum GlobalError
        {
            NONE = 0,
        }

        public enum ClaimActivityResult
        {
            SUCCESS = 0,
        }
    }

    /// <summary>
    /// Each value repeats an id named elsewhere: 30300, 30306 and 39006 in ProtocolCmd, and 39001
    /// as TreasurePlunderListCmd's [Cmd] id.
    /// </summary>
    public enum ProtocolSpace
    {
        GetTeamCopyInfo = 30300,
        TeamCopyFightOver = 30306,
        GetPlunderListInfo = 39001,
        TreasureResult = 39006,
    }

    /// <summary>
    /// These equal the [Cmd] ids of TreasureMineTeamCmd, ResetTreasureMineTeamCmd and
    /// Update_teamCmd.
    /// </summary>
    public static class NetCmd
    {
        public const int CS_MINETEAM = 39008;
        public const int CS_RESETMINETEAM = 39009;
        public const int CS_UPDATE_PLAYERTEAM = 64004;
    }

    public enum ProtocolHead
    {
        EquipmentForgingComplete = 15534,
        WearEquipmentUp = 15536,
    }

    public enum ProtocolId
    {
        C17002_DayActivityInfo = 17002,
    }

    public static class PtCode
    {
        public const int Request_pvp_battle = 22002;
    }

    public enum Cmd
    {
        pm_Quit_guild = 30007,
    }

    /// <summary>
    /// SUCC, ErrorCodes.OK, both GlobalError.NONE members and Protocol.ClaimActivityResult.SUCCESS
    /// are all 0, the errCode of success.
    /// </summary>
    public enum CErrorCode
    {
        SUCC = 0,
    }
}
