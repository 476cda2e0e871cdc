/*
 * Declares command 64014, bound to a single Daily_sign_reward_tplDown that holds a good id, its
 * count and a byte claim time.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
    [Cmd(64014, typeof(Daily_sign_reward_tplDown), "每日签到奖励", false)]
    public class Daily_sign_reward_tplCmd : Command
    {
    }

    public class Daily_sign_reward_tplDown
    {
        public int good_id;
        public int count;
        public byte get_time;
    }
}
