/*
 * Declares command 24001. Request_fight_dataUp names a fight data id, and the bound
 * Request_fight_dataDown holds that fight's raw bytes.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
    [Cmd(24001, typeof(Request_fight_dataDown), "PVP请求战报", true)]
    public class Request_fight_dataCmd : Command
    {
    }

    public class Request_fight_dataUp
    {
        public long fight_data_id;
    }

    public class Request_fight_dataDown
    {
        public byte[] fight_data;
    }
}
