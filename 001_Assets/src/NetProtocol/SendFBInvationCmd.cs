/*
 * Declares command 25001 with no payload type. SendFBInvationUp carries a long platformId and a
 * string userId.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
    /// <summary>
    /// 邀请成功
    /// </summary>
    [Cmd(25001, null, "FB邀请", true)]
    public class SendFBInvationCmd : Command
    {
    }

    public class SendFBInvationUp
    {
        public long platformId;
        public string userId;
    }
}
