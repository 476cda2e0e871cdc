/*
 * CreatRole holds a short sn. CreatRoleResult is tied to command 10003 and returns an id, an ip
 * string and an int serverSec.
 */
using System.Net.Sockets;
using Basic.Net.Protocol;
namespace NetProtocol
{
	public class CreatRole
	{
		public short sn;
	}
	public class CreatRoleResult
	{
		public long id;
		public string ip;
		public int serverSec;
	}
    [Cmd(10003, typeof(CreatRoleResult), "创建角色", true)]
    class CreatRoleCmd : Command
    {
        public CreatRoleCmd()
        {
        }
    }
}
