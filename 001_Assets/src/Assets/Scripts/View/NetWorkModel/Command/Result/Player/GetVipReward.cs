/*
 * Command 13119 has a null type, and this file declares no data class.
 */
using System.Net.Sockets;
using Basic.Net.Protocol;

namespace NetProtocol
{
    [Cmd(13119, null, "领取VIP奖励", true)]
    public class Get_Vip_RewardCmd : Command
    {
        public Get_Vip_RewardCmd()
        {
        }
    }
}
