/*
 * Declares command 25002, whose GetInvitedFriendCountDown reply is a short invite count.
 * GetInvitedFriendCountUp carries a byte invite type.
 */
using Basic.Net.Protocol;


namespace NetProtocol
{
    /// <summary>
    /// 邀请的好友数量
    /// </summary>
    [Cmd(25002, typeof(GetInvitedFriendCountDown), "获取邀请好友数量", true)]
    public class GetInvitationFriendCountCmd : Command
    { }

    public class GetInvitedFriendCountUp
    {
        public byte inviteType;
    }

    public class GetInvitedFriendCountDown
    {
        public short inviteCount;
    }
}
