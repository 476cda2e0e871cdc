/*
 * Command 13100 has a null type, and this file declares no data class.
 */
using System.Net.Sockets;
using Basic.Net.Protocol;
namespace NetProtocol
{
    [Cmd(13100, null, "do phy strength exchange", true)]
    public class Phy_strength_exchangeCmd : Command
    {
        public Phy_strength_exchangeCmd()
        {
        }
    }
}
