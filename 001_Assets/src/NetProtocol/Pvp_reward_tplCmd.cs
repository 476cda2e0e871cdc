/*
 * Declares command 17001, whose Pvp_reward_tplDown wraps Pvp_reward rows. Each row has an id,
 * pre_rank, suf_rank and a Reward array.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
    [Cmd(17001,typeof(Pvp_reward_tplDown), "pvp奖励", true)]
	public class Pvp_reward_tplCmd : Command { 
	}

    public class Pvp_reward_tplDown
    {
        public Pvp_reward[] pvp_reward;
    }

    public class Pvp_reward
    {
        public int id;
        public int pre_rank;
        public int suf_rank;
        public Reward[] reward;
    }
    public class Reward
    {
        /// <summary>
        /// reward_type：0不随机1 tplId随机2类型随机3品质随机
        /// </summary>
        public int reward_type;
        /// <summary>
        /// reward_id is a long, while the other Reward fields are ints.
        /// </summary>
        public long reward_id;
        public int reward_num;
        public int reward_random;
    }
}
