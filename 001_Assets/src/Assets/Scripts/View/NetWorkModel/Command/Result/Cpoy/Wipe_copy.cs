/*
 * Wipe_copyUp asks for a number and a kind of sweep. Command 12904 is paired with an array of
 * Wipe_copyDown, and each element holds an array of bag rewards and an array of other rewards.
 */
using System.Net.Sockets;
using Basic.Net.Protocol;

namespace NetProtocol
{
	/// <summary>
	/// The fourth attribute argument is false here, unlike most commands in these files.
	/// </summary>
	[Cmd(12904, typeof(Wipe_copyDown[]), "wipe copys", false)]
	public class Wipe_copyCmd : Command
	{
			public Wipe_copyCmd(){}
	}

	public class Wipe_copyUp//扫荡副本|client==>>server
	{
		public int turn_id;	//小关的id
		public byte type;
		public short wipe_times;	//扫荡次数
		public byte wipe_type;	//扫荡类型
	}
	public class Wipe_copyDown//扫荡副本|server==>>client
	{
		public Wipe_reward[] wipe_reward;	//扫荡获得的奖励
		public Wipe_other_reward[] wipe_other_reward;	//扫荡的其他奖励
	}
	public class Wipe_reward
	{
		public byte type;
		public int item_id;
		public int count;
	}
	public class Wipe_other_reward
	{
		public byte type;	//物品类别,经验等,不是背包里的物品
		public int item_id;	//对应各类物品类型
		public int count;	//数量
	}
}
