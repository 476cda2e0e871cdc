/*
 * Declares command 21011, whose reply holds winCount as a byte array.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
    [Cmd(21011, typeof(Rank_pvp_winCountDown), " PVP胜利次数",true)]
    public class Rank_pvp_winCountCmd : Command
    { 
	}

    public class Rank_pvp_winCountDown
    {
        public byte[] winCount;
    }
}
