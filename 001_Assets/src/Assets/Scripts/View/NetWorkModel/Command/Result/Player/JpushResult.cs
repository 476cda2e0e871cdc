/*
 * Command 13105 has a null type; SetJpushFlagUp sends one flag byte.
 */
using System.Net.Sockets;
using Basic.Net.Protocol;
namespace NetProtocol
{
    public class SetJpushFlagUp
    {
        public byte flag;
    }

    [Cmd(13105, null, "更新推送设置", true)]
    public class Set_Jpush_flag_Cmd : Command
    {
        public Set_Jpush_flag_Cmd()
        {
        }
    }
}
