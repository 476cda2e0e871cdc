/*
 * Declares command 21009, whose Rank_pvp_MaxDown holds two ints, pvp_rankTimes and pvp_diamond.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
    [Cmd(21009, typeof(Rank_pvp_MaxDown), " 最高历史排名",true)]
    public class Rank_pvp_MaxCmd : Command
    { 
	}

    public class Rank_pvp_MaxDown
    {
        public int pvp_rankTimes;
        public int pvp_diamond;
    }
}
