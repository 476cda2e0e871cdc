/*
 * Declares two commands, 21013 and 21002, which share the Guild_rankDown payload: an isRead byte,
 * myInfo as a single GuildRankItemInfo, and others as an array of that type.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
    [Cmd(21013, typeof(Guild_rankDown), "公会活跃度排名榜", true)]
    public class Guild_activityRankCmd : Command
    { 
	}

    [Cmd(21002, typeof(Guild_rankDown), "公会排名", true)]
    public class Guild_rankCmd : Command
    {
    }

    public class Guild_rankDown
    { 
		public byte	isRead;
		public GuildRankItemInfo myInfo;
        public GuildRankItemInfo[] others;

    }

    public class GuildRankItemInfo
    {
        public long guildId;
        public int rank_index;
        public string guild_name;
        public string icon;
        /// <summary>
        /// This int field named others is separate from the others array in Guild_rankDown.
        /// </summary>
        public int others;
        public int frameId;
    }

}
