/*
 * Command 13118 is paired with Get_Vip_Reward_InfosDown, a byte array listing the VIP levels
 * already claimed.
 */
using System.Net.Sockets;
using Basic.Net.Protocol;

namespace NetProtocol
{
    public class Get_Vip_Reward_InfosDown
    {
        public byte[] vipRewardGetInfos;
    }

    [Cmd(13118, typeof(Get_Vip_Reward_InfosDown), "玩家已经领过奖的VIP列表", true)]
    public class Get_Vip_Reward_ListCmd : Command
    {
        public Get_Vip_Reward_ListCmd()
        {
        }
    }
}
