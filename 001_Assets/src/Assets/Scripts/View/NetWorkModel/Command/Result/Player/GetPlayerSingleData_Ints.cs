/*
 * Each PlayerSingleData_Ints pairs a byte key with an int array. However, command 13020 is tied to
 * a bare int[] rather than to UpdatePlayerDate_Ints.
 */
using System.Net.Sockets;
using Basic.Net.Protocol;
namespace NetProtocol
{
    public class UpdatePlayerDate_Ints
    {
        public PlayerSingleData_Ints[] singleDate;
    }

    public class PlayerSingleData_Ints
    {
        public byte key;
        
        public int[] value;
    }

    [Cmd(13020, typeof(int[]), "更新玩家ints类型数据", true)]
    public class UpdatePlayerDate_Ints_Cmd : Command
    {
        public UpdatePlayerDate_Ints_Cmd()
        {
        }
    }
}
