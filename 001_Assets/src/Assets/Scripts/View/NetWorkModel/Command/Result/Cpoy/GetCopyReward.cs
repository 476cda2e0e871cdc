/*
 * Get_copy_rewardUp sends a stage id, a star level and a SpecialData block; command 12903 has a
 * null type.
 */
using System.Net.Sockets;
using Basic.Net.Protocol;

namespace NetProtocol
{
	[Cmd(12903, null, "get a copy's reward", true)]
	public class Get_copy_rewardCmd : Command
	{
			public Get_copy_rewardCmd(){}
	}

	public class Get_copy_rewardUp//获取副本奖励|client==>>server
	{
		public int turn_id;	//小关的id
		public short star;	//过关的星级
		public SpecialData process;	//特殊数据
	}
}
