/*
 * EnterGameEntity sends sn, player id, bound accounts, user name and device. EnterGameDown is tied
 * to command 10004 and returns time zone, current time, server open time and a limited hero end
 * time, all as ints.
 */
using System.Net.Sockets;
using Basic.Net.Protocol;
namespace NetProtocol
{
    public class EnterGameDown
    {
        public int curTimeZone;

        public int curTime;

        public int openServerTime;

        public int limitedTimeHeroEndTime;
    }

	public class EnterGameEntity
	{
		public short sn;
		public long playerId;
        public BindAccountInfo[] bindAccountInfo;
        public string UserName;
        public string FromDevice;
	}
    [Cmd(10004, typeof(EnterGameDown), "选择角色进入游戏", true)]
    public class EnterGameCmd : Command
    {
        public EnterGameCmd()
        {
        }
    }
}
