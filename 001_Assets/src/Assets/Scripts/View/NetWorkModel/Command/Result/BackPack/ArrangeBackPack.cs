/*
 * Pairs command 15532 with a null type; ArrangeBackPack carries a single byte type field.
 */
using System.Net.Sockets;
using Basic.Net.Protocol;

namespace NetProtocol
{
    public class ArrangeBackPack
    {
        public byte type;
    }

    [Cmd(15532, null, "整理背包", true)]
    public class ArrangeBackPackCmd : Command
    {
        public ArrangeBackPackCmd()
        {
        }
    }
}
