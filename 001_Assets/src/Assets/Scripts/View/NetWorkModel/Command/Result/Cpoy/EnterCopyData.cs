/*
 * Enter_copy_dataUp lists the chosen team and any hired hero. Enter_copy_dataDown is the type tied
 * to command 12902 and returns a drop factor, reward entries and Update_heroDown updates for hired
 * heroes.
 */
using System.Net.Sockets;
using Basic.Net.Protocol;


namespace NetProtocol
{
	[Cmd(12902, typeof(Enter_copy_dataDown), "enter a copy", true)]
	public class Enter_copy_dataCmd : Command
	{
			public Enter_copy_dataCmd(){}
	}

	public class Enter_copy_dataUp//进入副本动态数据|client==>>server
	{
		public int turn_id;	//小关的id
		public byte type;
		public int[] heroes;	//出战的heroTplId
		public long mercenaryPlayerId;	//雇佣的玩家ID
		public int mercenaryId;	//雇佣的heroTplId
	}
	public class Enter_copy_dataDown//进入副本动态数据|server==>>client
	{
		public short factor;	//掉落系数
		public Enter_copy_data_Reward[] rewards;
		public Update_heroDown[] mercenaries;//雇佣对象的英雄更新
	}
	public class Enter_copy_data_Reward
	{
		public byte type;
		public int item_id;
		public int count;
	}
}
