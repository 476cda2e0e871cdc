using System.Net.Sockets;
using Basic.Net.Protocol;

namespace NetProtocol
{
    /// <summary>
    /// Command 15521 names Refresh_shop_commodity itself as its type, with no separate data class.
    /// </summary>
    [Cmd(15521, typeof(Refresh_shop_commodity), "Refresh shop", true)]
    public class Refresh_shop_commodity : Command
    {
        public Refresh_shop_commodity()
        {
        }
    }
}
