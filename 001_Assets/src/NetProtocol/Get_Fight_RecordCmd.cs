/*
 * Declares command 24000, whose payload is an array of Get_Fight_RecordDown entries. Each entry
 * holds a fight record id, a win_or_lose byte, the rank change, and a player's name, level, icon
 * and frame.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
    [Cmd(24000, typeof(Get_Fight_RecordDown[]), "获取PVP战斗录像", true)]
    public class Get_Fight_RecordCmd : Command
    {
    }

    public class Get_Fight_RecordDown
    {
        public long fightRecordId;
        public byte win_or_lose;
        public int rank_change;
        public string player_name;
        public int player_level;
        public int fight_time;
        public int player_icon;
        public int player_frame;
    }

}
