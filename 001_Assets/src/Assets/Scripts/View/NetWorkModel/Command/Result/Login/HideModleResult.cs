/*
 * Command 10005 is paired with an array of HideModuleDown, each holding a key byte and an
 * updateModuleArray byte.
 */
using System.Net.Sockets;
using Basic.Net.Protocol;

namespace NetProtocol
{
    public class HideModuleDown
    {
        public byte key;

        public byte updateModuleArray;
    }

    [Cmd(10005, typeof(HideModuleDown[]), "拉取隐藏模块", true)]
    public class HideModuleCmd : Command
    {
        public HideModuleCmd()
        {
        }
    }
}
