/*
 * Command 13115 is paired with GuildForceToModifyNameDown, which declares no fields and has only
 * an empty constructor.
 */
namespace NetProtocol
{
    using Basic.Net.Protocol;
    using System.Net.Sockets;

   
    public class GuildForceToModifyNameDown
    {

        public GuildForceToModifyNameDown()
        {
        }
    }

    [Cmd(13115, typeof(GuildForceToModifyNameDown), "强制修改公会名", true)]
    public class GuildForceToModifyNameCmd : Command
    {
        public GuildForceToModifyNameCmd()
        {
        }
    }
}
