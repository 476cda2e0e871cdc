/*
 * Declares command 21003, whose Guild_player_rankDown gives myInfo as a single
 * GuildPlayerRankItemInfo and others as an array of the same type. Each entry holds a player id,
 * rank index, nickname, icon, level, snatch_res and frame id.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
    [Cmd(21003, typeof(Guild_player_rankDown), "公会玩家排名", true)]
    public class Guild_player_rankCmd : Command
    {
    }

    public class Guild_player_rankDown
    {
        public GuildPlayerRankItemInfo myInfo;
        public GuildPlayerRankItemInfo[] others;
    }

    public class GuildPlayerRankItemInfo
    {
        public long player_id;
        public int rank_index;
        public string nickname;
        public string icon;
        public int player_level;
        public int snatch_res;
        public int frameId;
    }
}
