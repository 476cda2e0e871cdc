/*
 * Command 15514 is paired with RequestShopTime, three int start times for the mystery shop, the
 * black shop and the interstellar lottery.
 */
using System.Net.Sockets;
using Basic.Net.Protocol;

namespace NetProtocol
{
    public class RequestShopTime
    {
        public int mysteryShopStartTime;

        public int blackShopStartTime;

        public int interstellarLotteryStartTime;
    }

    [Cmd(15514, typeof(RequestShopTime), "获取商店时间", true)]
    public class RequestShopTimeCmd : Command
    {
        public RequestShopTimeCmd()
        {
        }
    }
}
