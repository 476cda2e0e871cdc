/*
 * Declares command 21015, whose GetPlayerRobInfoDown holds a player's profile, lastAccountRank,
 * guild name and a GuildMercenaryTeam array. PlayerRobInfoUp carries only a player id.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
    /// <summary>
    /// 获取个人掠夺榜信息
    /// </summary>
    [Cmd(21015, typeof(GetPlayerRobInfoDown),"获取个人掠夺榜信息",true)]
    public class Guild_playerRobCmd : Command {

    }

    public class GetPlayerRobInfoDown {

        public string playerName;
        public string playerIcon;
        public int playerFrame;
        public int playerLv;
        public int lastAccountRank;
        public string guildName;
        public GuildMercenaryTeam[] teams;

    }

    public class PlayerRobInfoUp {
        public long playerId;

        /// <summary>
        /// This is the class's only constructor, so a player id must be supplied; there is no
        /// parameterless constructor.
        /// </summary>
        public PlayerRobInfoUp(long playerId) {
            this.playerId = playerId;
        }
    }
}
