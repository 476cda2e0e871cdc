/*
 * Command 10002 is paired with RoleList, an array of RoleInfo entries. Each entry carries an id, a
 * name, an sn and byte or short values such as state, sex and level.
 */
using System.Net.Sockets;
using Basic.Net.Protocol;
namespace NetProtocol
{
	public class RoleList
	{
		public RoleInfo[] roleInfo;
	}
	public class RoleInfo
	{
		public long id;
		public byte state;
		public byte college;
		public short professional;
		public byte sex;
		public byte level;
		public short sn;
		public string name;
	}
    [Basic.Net.Protocol.Cmd(10002, typeof(RoleList), "获取角色", true)]
    public class RoleListCmd : Basic.Net.Protocol.Command
    {
        public RoleListCmd()
        {
        }
    }
}
