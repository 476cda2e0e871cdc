/*
 * Command 10006 is paired with PingResult, which holds a single int.
 */
using System.Net.Sockets;
using Basic.Net.Protocol;
namespace NetProtocol
{
	public class PingResult
	{
        /// 服务器时间戳
		public int unixtime;
	}
    [Cmd(10006, typeof(PingResult), "Ping", true)]
    public class PingCmd : Command
    {
        public PingCmd()
        {
        }
    }
}
