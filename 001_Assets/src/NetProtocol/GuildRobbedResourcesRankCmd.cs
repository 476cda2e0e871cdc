/*
 * Declares command 21012, whose GuildRobbedResourcesRankDown splits the ranking into myInfo, a
 * single entry, and others, an array. Both use GuildRobbedResourcesRankItemInfo, which holds a
 * guild id, rank index, name, icon, robbedRes amount and frame id.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
    /// <summary>
    /// 公会资源排名榜
    /// </summary>
    [Cmd(21012,typeof(GuildRobbedResourcesRankDown),"公会资源抢夺排名",true)]
    public class GuildRobbedResourcesRankCmd : Command
    { 
	}

    public class GuildRobbedResourcesRankDown {
        public GuildRobbedResourcesRankItemInfo myInfo;
        public GuildRobbedResourcesRankItemInfo[] others;
    }

    public class GuildRobbedResourcesRankItemInfo {
        public long guildId;
        public int rankIndex;
        public string guildName;
        public string icon;
        public int robbedRes;
        public int frameId;
    }
}
