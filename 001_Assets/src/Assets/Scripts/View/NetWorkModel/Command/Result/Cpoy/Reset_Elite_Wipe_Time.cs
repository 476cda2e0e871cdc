/*
 * Command 12905 is paired with Reset_Elite_Wipe_TimeUp, which holds a stage id and a type byte.
 */
using System.Net.Sockets;
using Basic.Net.Protocol;

namespace NetProtocol
{
	[Cmd(12905, typeof(Reset_Elite_Wipe_TimeUp), "wipe copys", true)]
	public class Reset_Elite_Wipe_TimeUpCmd : Command
	{
			public Reset_Elite_Wipe_TimeUpCmd(){}
	}

	public class Reset_Elite_Wipe_TimeUp
	{
		public int turn_id;	//小关的id
		public byte type;
	}
}
