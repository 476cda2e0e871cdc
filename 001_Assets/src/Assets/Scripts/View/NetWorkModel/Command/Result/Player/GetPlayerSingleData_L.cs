/*
 * Command 13018 is paired with UpdatePlayerDate_L, an array of byte keys that each carry one long
 * value; the _S and _Ints files use the same key-value layout.
 */
using System.Net.Sockets;
using Basic.Net.Protocol;
namespace NetProtocol
{
    public class UpdatePlayerDate_L
    {
        public PlayerSingleData_L[] singleDate;
    }

    public class PlayerSingleData_L
    {
        public byte key;
        public long value;
    }

    [Cmd(13018, typeof(UpdatePlayerDate_L), "更新玩家long类型数据", true)]
    public class UpdatePlayerDate_L_Cmd : Command
    {
        public UpdatePlayerDate_L_Cmd()
        {
        }
    }
}
