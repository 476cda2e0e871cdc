/*
 * This mirrors the coin step file. Command 15024 is paired with
 * Get_phy_strength_exchange_stepDown, a single int step id that, according to the attribute text,
 * the server also pushes when the step changes.
 */
using System.Net.Sockets;
using Basic.Net.Protocol;
namespace NetProtocol
{
    public class Get_phy_strength_exchange_stepDown
    {
        public int id;
    }

    [Cmd(15024, typeof(Get_phy_strength_exchange_stepDown), "get phy_strength_exchange step from server, server should push the command to client if the step changed", true)]
    public class Get_phy_strength_exchange_stepCmd : Command
    {
        public Get_phy_strength_exchange_stepCmd()
        {
        }
    }
}
