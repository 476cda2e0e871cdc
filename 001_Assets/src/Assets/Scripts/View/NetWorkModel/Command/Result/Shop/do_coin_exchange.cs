/*
 * Command 13101 is paired with Coin_exchangeDown; lastTimes is a short, so that count tops out at
 * 32767.
 */
using System.Net.Sockets;
using Basic.Net.Protocol;
namespace NetProtocol
{
    public class Coin_exchangeDown
    {
        /// 剩余兑换次数
        public short lastTimes;

        /// 是否暴击, 1：是, 0：不是
        public byte is_crit;
    }

    [Cmd(13101, typeof(Coin_exchangeDown), "do coin exchange", true)]
    public class Coin_exchangeCmd : Command
    {
        public Coin_exchangeCmd()
        {
        }
    }
}
