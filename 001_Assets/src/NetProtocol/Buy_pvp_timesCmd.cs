/*
 * Declares command 21006, whose Buy_pvp_timesDown reply holds the current pvp attempt count and
 * the number of purchases made.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
    [Cmd(21006, typeof(Buy_pvp_timesDown), " 购买pvp次数", true)]
    public class Buy_pvp_timesCmd : Command
    { 
	}

    public class Buy_pvp_timesDown
    {
        public int pvp_times;
        public int pvp_buy_times;
    }
}
