/*
 * Command 13117 is paired with Get_Reddot_InfosDown, which holds twelve byte flags, one per
 * feature. Where the field comments give a value, 1 means the red dot is shown.
 */
using System.Net.Sockets;
using Basic.Net.Protocol;

namespace NetProtocol
{
    /// <summary>
    /// Every field is a byte, so each flag can hold 0 to 255, although the comments name only the
    /// value 1.
    /// </summary>
    public class Get_Reddot_InfosDown
    {
        /**
         * 是否有新签到 
         */
        public byte day_sign;
        /**
         * 邮件
         */
        public byte mail;
        /**
         * pvp竞技场
         */
        public byte pvp;
        /**
         * 幸运免费抽卡1.带红点
         */
        public byte lottery;
        /**
         * 活力副本满状态1.带红点
         */
        public byte high_copy_active;
        /**
         * 活力副本满状态1.带红点
         */
        public byte copy_active;
        /**
         * 活力副本满状态1.带红点
         */
        public byte active;
        /**
         * 英雄升级1.带红点
         */
        public byte hero;
        /**
         * 任务完成状态1,带红点
         */
        public byte task;
        /**
         * 每日任务
         */
        public byte quests;
        /**
         * 聊天
         */
        public byte chat;
        /**
          * vip限时特惠显示
          */
        public byte limited;       
    }

    [Cmd(13117, typeof(Get_Reddot_InfosDown), "统一获取所有红点提示", true)]
    public class Get_Reddot_InfosCmd : Command
    {
        public Get_Reddot_InfosCmd()
        {
        }
    }
}
