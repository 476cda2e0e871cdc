/*
 * Get_copy_dataUp selects a stage type. Get_copy_dataDown is tied to command 12900 and returns a
 * type byte, the remaining sweep count and a Turn_data entry for each stage.
 */
using System.Net.Sockets;
using Basic.Net.Protocol;

namespace NetProtocol
{
    [Cmd(12900, typeof(Get_copy_dataDown), "get a copy dynamic data", true)]
    public class Get_copy_dataCmd : Command
    {
    	public Get_copy_dataCmd(){}
    }
	public class Get_copy_dataUp//获取副本动态数据|client==>>server
	{
		public byte type;		//副本类型
	}
	public class Get_copy_dataDown//获取副本动态数据|server==>>client
	{
		public byte type;
		public int left_wipe_times;	//总的剩余扫荡次数	
		public Turn_data[] turn_data;	//每小关的动态数据
	}
	/// <summary>
	/// Same fields, in the same order, as Update_copy_dataDown in UpdateCopyData.cs, except that it
	/// has no type byte.
	/// </summary>
	public class Turn_data//每小关的动态数据
	{
		public int turn_id;	//小关的id
		public byte star;		//每小关获得的最大星级
		public short wipe_times_today;	//每个小关今天扫荡的次数
		public short break_times_today;	//每个小关今天挑战的次数
	}
}
