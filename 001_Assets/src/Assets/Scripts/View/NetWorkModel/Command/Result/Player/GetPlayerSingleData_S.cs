/*
 * Command 13019 is paired with UpdatePlayerDate_S, an array of entries that each pair a byte key
 * with a string value.
 */
using System.Net.Sockets;
using Basic.Net.Protocol;
namespace NetProtocol
{
    public class UpdatePlayerDate_S
    {
        public PlayerSingleData_S[] singleDate;
    }
    public class PlayerSingleData_S
    {
        public byte key;
        
        public string value;
    }

    [Cmd(13019, typeof(UpdatePlayerDate_S), "更新玩家String类型数据", true)]
    public class UpdatePlayerDate_S_Cmd : Command
    {
        public UpdatePlayerDate_S_Cmd()
        {
        }
    }
}
