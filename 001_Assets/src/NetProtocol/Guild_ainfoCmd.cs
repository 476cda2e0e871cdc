/*
 * Declares command 21014, bound to Get_guildDown, and defines Get_guildInfoUp, which pairs a guild
 * id with a byte type.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
    [Cmd(21014, typeof(Get_guildDown),"获取一个活跃度公会信息",true)]
    public class Guild_ainfoCmd:Command
	{

    }

    public class Get_guildInfoUp
    {
        public long guild_id;
        public byte type;

        /// <summary>
        /// The parameterless constructor leaves both fields at zero.
        /// </summary>
        public Get_guildInfoUp() {

        }

        public Get_guildInfoUp(long guildId,byte type) {
            this.guild_id = guildId;
            this.type = type;
        }
    }
}
