/*
 * Command 12901 carries Update_copy_dataDown. It holds one stage's progress in the Turn_data
 * layout of GetCopyData.cs, with a type byte added at the end.
 */
using System.Net.Sockets;
using Basic.Net.Protocol;

namespace NetProtocol
{
    [Cmd(12901, typeof(Update_copy_dataDown), "update a copy's dynamic data", true)]
    public class Update_copy_dataCmd : Command
    {
    	public Update_copy_dataCmd(){}
    }
	public class Update_copy_dataDown//推送副本动态数据|server==>>client
	{
		public int turn_id;	//小关的id
		public byte star;		//每小关获得的最大星级
		public short wipe_times_today;	//每个小关今天扫荡的次数
		public short break_times_today;	//每个小关今天挑战的次数
		public byte type;
	}
}
