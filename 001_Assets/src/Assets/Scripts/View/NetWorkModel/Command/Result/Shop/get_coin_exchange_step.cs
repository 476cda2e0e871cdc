/*
 * Command 15021 is paired with Get_coin_exchange_stepDown, a single int step id; the attribute
 * text says the server also pushes it when the step changes.
 */
using System.Net.Sockets;
using Basic.Net.Protocol;
namespace NetProtocol
{
    public class Get_coin_exchange_stepDown
    {
        public int id;
    }

    [Cmd(15021, typeof(Get_coin_exchange_stepDown), "get coin_exchange step from server, server should push the command to client if the step changed", true)]
    public class Get_coin_exchange_stepCmd : Command
    {
        public Get_coin_exchange_stepCmd()
        {
        }
    }
}
