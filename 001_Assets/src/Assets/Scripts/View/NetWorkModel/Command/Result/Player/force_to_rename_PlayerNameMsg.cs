/*
 * Command 13114 is paired with ForceToRenamePlayerNameDown, an empty class like the guild rename
 * type in GuildForceToModifyName.cs.
 */
using System.Net.Sockets;
using Basic.Net.Protocol;

namespace NetProtocol
{
    public class ForceToRenamePlayerNameDown
    {
        public ForceToRenamePlayerNameDown()
        {
        }
    }

    [Cmd(13114, typeof(ForceToRenamePlayerNameDown), "服务端强制玩家改名", true)]
    public class ForceToRenamePlayerNameCmd : Command
    {
        public ForceToRenamePlayerNameCmd()
        {
        }
    }
}
