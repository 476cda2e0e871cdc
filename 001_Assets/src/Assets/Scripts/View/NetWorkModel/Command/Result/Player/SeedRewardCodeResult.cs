/*
 * SeedRewardCode sends the code string, and command 13106 has a null type.
 */
using System.Net.Sockets;
using Basic.Net.Protocol;

namespace NetProtocol
{
    public class SeedRewardCode
    {
        public string rewardCode;
    }

    [Cmd(13106, null, "兑换码", true)]
    public class Seed_Reward_Code_Cmd : Command
    {
        public Seed_Reward_Code_Cmd()
        {
        }
    }
}
