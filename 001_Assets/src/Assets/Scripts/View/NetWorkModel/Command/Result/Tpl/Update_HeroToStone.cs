/*
 * Command 16004 is paired with an array of HeroToStone entries.
 */
using System.Net.Sockets;
using Basic.Net.Protocol;

namespace NetProtocol
{
    [Cmd(16004, typeof(HeroToStone[]), "更新英雄转化灵魂石配置", true)]
    public class Update_herotostone_tplCmd : Command
    {
        public Update_herotostone_tplCmd()
        {
        }
    }
}
