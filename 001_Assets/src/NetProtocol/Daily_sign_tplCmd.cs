/*
 * Declares command 17002, whose Daily_sign_tplDown combines the month's sign-in progress with the
 * daily_sign_tpl_list array of reward rows.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
    [Cmd(17002, typeof(Daily_sign_tplDown), "每日签到", true)]
    public class Daily_sign_tplCmd : Command { 
	}

    public class Daily_sign_tplDown
    {
        /// <summary>
        /// month and get_times are int here, whereas the same values in Daily_sign_Update_Down are
        /// bytes.
        /// </summary>
        public int month;
        public int get_times;
        public byte today_get_reward_count;
        public Daily_sign_tpl_list[] daily_sign_tpl_list;
    }

    public class Daily_sign_tpl_list
    {
		public int id;
		public int type;
		public int good_id;
		public int num;
        public int least_vip;
    }

}
