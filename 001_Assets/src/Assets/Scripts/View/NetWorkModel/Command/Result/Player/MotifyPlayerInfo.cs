/*
 * Motify_Player_Info_Up carries a type byte, an icon and a name. Motify_Player_Info_Down is tied
 * to command 13102 and returns a type byte.
 */
using System.Net.Sockets;
using Basic.Net.Protocol;
namespace NetProtocol
{
    public class Motify_Player_Info_Up
    {
        /// <summary>
        /// This enum is byte-backed like the type field, and NOT_FREE = 2 is its only value.
        /// </summary>
        public enum Purpose : byte { NOT_FREE = 2 }
        public byte type;
        public int icon;
        public string name;
    }

    public class Motify_Player_Info_Down
    {
        public byte type;
    }

    [Cmd(13102, typeof(Motify_Player_Info_Down), "修改玩家信息", true)]
    public class Motify_Player_Info_Cmd : Command
    {
        public Motify_Player_Info_Cmd()
        {
        }
    }
}
