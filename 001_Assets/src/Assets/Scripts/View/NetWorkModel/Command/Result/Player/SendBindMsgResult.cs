/*
 * SendBindMsgUp sends a bindMsg byte, the platform number listed in its comment and the user id on
 * that platform. Command 13108 has a null type, and its fourth attribute argument is false.
 */
using System.Net.Sockets;
using Basic.Net.Protocol;
namespace NetProtocol
{
    public class SendBindMsgUp
    {
        public byte bindMsg;
        /// <summary>
        /// 1:FaceBook 4:channel
        /// 
        ///FROM_FACEBOOK = 1;
        ///FROM_GOOGLE = 2;
        ///FROM_AMAZON = 3;
        ///FROM_CHANNEL_SDK = 4;
        /// </summary>
        public int BindPlatform;
        /// <summary>
        /// 绑定来源平台的玩家唯一ID
        /// </summary>
        public string BindUserId;
    }

    [Cmd(13108, null, "发送绑定按钮", false)]
    public class send_bindMsg_Cmd : Command
    {
        public send_bindMsg_Cmd()
        {
        }
    }
}
