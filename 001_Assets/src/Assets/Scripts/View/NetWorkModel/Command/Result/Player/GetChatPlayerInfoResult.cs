/*
 * GetChatPlayerInfoUp names a player id. GetChatPlayerInfoDown is tied to command 13109 and
 * returns a player id with name, level, icon string, guild id and guild name.
 */
using System.Net.Sockets;
using Basic.Net.Protocol;
namespace NetProtocol
{
    public class GetChatPlayerInfoUp
    {
        public long playerId;
    }

    public class GetChatPlayerInfoDown
    {
        public long playerId;

        public string playerName;

        public int level;

        public string icon;

        public long guildId;

        public string guildName;
    }

    [Cmd(13109, typeof(GetChatPlayerInfoDown), "获取私聊玩家信息", true)]
    public class get_chat_player_info_Cmd : Command
    {
        public get_chat_player_info_Cmd()
        {
        }
    }
}
