/*
 * Declares command 21018, whose TeamCopyHighestRecordDown pairs the earlier record holder's
 * profile and oldDamage with newDamage. It also carries a TeamHighestReward array of goodId and
 * amount pairs.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
    /// <summary>
    /// 副本首杀记录
    /// </summary>
    [Cmd(21018,typeof(TeamCopyHighestRecordDown),"teamCopyHighestRecord",true)]
    public class TeamCopyHighestRecordCmd : Command
    { 
	}

    public class TeamCopyHighestRecordDown {
        //老的首杀记录，
        public long       oldPlayerId;
		public string   oldPlayerName;
		public string   oldPlayerIcon;
		public int   oldPlayerFrame;
		public int      oldPlayerLevel;
        public int      oldDamage;
        public int      newDamage;
        public TeamHighestReward[] rewards;

    }

    public class TeamHighestReward{
        public int  goodId;
        public int  amount;
    }
}
