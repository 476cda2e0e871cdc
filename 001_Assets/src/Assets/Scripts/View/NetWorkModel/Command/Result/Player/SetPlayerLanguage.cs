/*
 * Command 13116 is paired with a bare short, the same type as PlayerData.playerLanguage.
 */
using System.Net.Sockets;
using Basic.Net.Protocol;
namespace NetProtocol
{
    [Cmd(13116, typeof(short), "设置语言", true)]
    public class SetPlayerLanguage_Cmd : Command
    {
        public SetPlayerLanguage_Cmd()
        {
        }
    }
}
