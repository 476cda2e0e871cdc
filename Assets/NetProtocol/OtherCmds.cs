/*
 * Declares [Cmd] classes for chat, team copy, lottery, treasure, limited-time hero, growth fund,
 * team, skin and guide ids, plus the limited-time hero reply body. Each class is empty;
 * constructing one runs the Command base constructor, which copies the attribute's id, reply type,
 * description and showError flag into the instance.
 */
using System;
using Basic.Net.Protocol;

// [Cmd] classes for ids that callers send or listen to and no first-commit [Cmd] class carries.
// The reply type comes from the handler that listens to the id (null: the callers read no reply).
namespace NetProtocol
{
    /// <summary>
    /// 28007 is also Protocol.C_MSG_READ; errors are not shown for it.
    /// </summary>
    [Cmd(28007, null, "chat messages read", false)]
    public class Msg_readCmd : Command { public Msg_readCmd() { } }

    [Cmd(30210, null, "team copy entry", true)]
    public class TeamCopyEntryCmd : Command { public TeamCopyEntryCmd() { } }

    [Cmd(37000, null, "super lottery open state", false)]
    public class SuperLotteryOpenStateCmd : Command { public SuperLotteryOpenStateCmd() { } }

    /// <summary>
    /// Among the 39001–39013 commands here, only 39001, 39003, 39010 and 39012 declare reply types.
    /// </summary>
    [Cmd(39001, typeof(MineTreasureData), "treasure: my mines and energy", true)]
    public class TreasurePlunderListCmd : Command { public TreasurePlunderListCmd() { } }

    [Cmd(39003, typeof(PlunderTreasureData), "treasure: find a mine to plunder", true)]
    public class TreasureMineCmd : Command { public TreasureMineCmd() { } }

    [Cmd(39007, null, "exchange energy bread", true)]
    public class ExchangeEnergyBreadCmd : Command { public ExchangeEnergyBreadCmd() { } }

    /// <summary>
    /// 39008 and 39009 are also NetCmd.CS_MINETEAM and NetCmd.CS_RESETMINETEAM.
    /// </summary>
    [Cmd(39008, null, "treasure mine team", true)]
    public class TreasureMineTeamCmd : Command { public TreasureMineTeamCmd() { } }

    [Cmd(39009, null, "reset treasure mine team", true)]
    public class ResetTreasureMineTeamCmd : Command { public ResetTreasureMineTeamCmd() { } }

    /// <summary>
    /// 39010 is also Protocol.C_MINE_CAPTURE_OTHER_BATTLE, and its reply reuses
    /// Request_fight_dataDown.
    /// </summary>
    [Cmd(39010, typeof(Request_fight_dataDown), "treasure fight record", true)]
    public class TreasureFightRecordCmd : Command { public TreasureFightRecordCmd() { } }

    [Cmd(39011, null, "treasure defence reward", true)]
    public class TreasureDefRewardCmd : Command { public TreasureDefRewardCmd() { } }

    [Cmd(39012, typeof(DefRecordData), "treasure: defence records (TreasureRecordPanel's list; the id is named nowhere in the files)", true)]
    public class TreasureDefRecordCmd : Command { public TreasureDefRecordCmd() { } }

    [Cmd(39013, null, "treasure invite", true)]
    public class TreasureInviteCmd : Command { public TreasureInviteCmd() { } }

    // The limited-time hero screen: the free draw's wait, the player's points and place, the points a draw of one and
    // of ten give, the heroes shown.
    public class PlayerMsgOfLimitedTimeDown
    {
        public int freeLeftTime;
        public int litegral;
        public int ranking;
        public int onePoint;
        public int tenPoint;
        public int[] heroIds;
    }

    [Cmd(40001, typeof(PlayerMsgOfLimitedTimeDown), "limited time hero", true)]
    public class PlayerMsgOfLimitedTimeCmd : Command { public PlayerMsgOfLimitedTimeCmd() { } }

    [Cmd(41001, null, "growth fund invest", true)]
    public class GrowthFundInvestCmd : Command { public GrowthFundInvestCmd() { } }

    /// <summary>
    /// 41002's request body is GetGrowthFundRewardCmdUp; no reply type is declared.
    /// </summary>
    [Cmd(41002, null, "growth fund reward", true)]
    public class GetGrowthFundRewardCmd : Command { public GetGrowthFundRewardCmd() { } }

    /// <summary>
    /// The reply is an array of invest records, typed as GetGrowthFundInvestInfoCmdDown[].
    /// </summary>
    [Cmd(41003, typeof(GetGrowthFundInvestInfoCmdDown[]), "growth fund invest info", true)]
    public class GetGrowthFundInvestInfoCmd : Command { public GetGrowthFundInvestInfoCmd() { } }

    [Cmd(41004, typeof(GetGrowthFundDataCmdDown), "growth fund data", true)]
    public class GetGrowthFundDataCmd : Command { public GetGrowthFundDataCmd() { } }

    /// <summary>
    /// 64004 is also NetCmd.CS_UPDATE_PLAYERTEAM.
    /// </summary>
    [Cmd(64004, null, "update team", true)]
    public class Update_teamCmd : Command { public Update_teamCmd() { } }

    [Cmd(64012, null, "get teams", true)]
    public class Get_teamsCmd : Command { public Get_teamsCmd() { } }

    [Cmd(64058, null, "guild mercenary team", true)]
    public class GuildMercenaryTeamCmd : Command { public GuildMercenaryTeamCmd() { } }

    /// <summary>
    /// 64059 and 64062 carry BuyHeroSkinUP and ChangeHeroSkinUP from HeroSkinProtocol.cs; neither
    /// declares a reply type.
    /// </summary>
    [Cmd(64059, null, "buy hero skin", true)]
    public class BuyHeroSkinCmd : Command { public BuyHeroSkinCmd() { } }

    [Cmd(64062, null, "change hero skin", true)]
    public class ChangeHeroSkinCmd : Command { public ChangeHeroSkinCmd() { } }

    /// <summary>
    /// showError is false here, as it is for 28007 and 37000.
    /// </summary>
    [Cmd(66001, null, "record guide action", false)]
    public class Record_guide_actionCmd : Command { public Record_guide_actionCmd() { } }
}
