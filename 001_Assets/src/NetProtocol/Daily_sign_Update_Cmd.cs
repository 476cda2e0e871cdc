/*
 * Declares command 64018, bound to a single Daily_sign_Update_Down rather than an array, with the
 * month, the times claimed and today's claim count, each stored as a byte.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
    [Cmd(64018, typeof(Daily_sign_Update_Down), "每日签到奖励", false)]
    public class Daily_sign_Update_Cmd : Command
    {
    }

    public class Daily_sign_Update_Down
    {
        public byte month;
        public byte get_times;
        public byte today_get_reward_count;
    }

}
