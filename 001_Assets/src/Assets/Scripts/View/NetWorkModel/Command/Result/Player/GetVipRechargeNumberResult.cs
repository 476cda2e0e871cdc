/*
 * Command 13110 is paired with GetCumulativeNumberOfRechargeDown. Its count is a string rather
 * than a number, so any numeric use needs parsing.
 */
using System.Net.Sockets;
using Basic.Net.Protocol;
namespace NetProtocol
{
    public class GetCumulativeNumberOfRechargeDown
    {
        public string count;
    }

    [Cmd(13110, typeof(GetCumulativeNumberOfRechargeDown), "获取累计充值金额", true)]
    public class GetCumulativeNumberOfRechargeCmd : Command
    {
        public GetCumulativeNumberOfRechargeCmd()
        {
        }
    }
}
