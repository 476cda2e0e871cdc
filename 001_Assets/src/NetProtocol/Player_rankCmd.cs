/*
 * Declares command 21007, whose Pvp_rank_dataDown wraps an array of Player_list rows. Each row
 * holds a name, power, id, level, rank, win count, icon and frame.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
    [Cmd(21007, typeof(Pvp_rank_dataDown), " 玩家等级和战斗力排行", false)]
    public class Player_rankCmd : Command
    { 
	}

    public class Pvp_rank_dataDown
    {
        public Player_list[] rank_player_list;
    }

    /// <summary>
    /// Player_list has the same fields as Player_list_hero, except for the pet list.
    /// </summary>
    public class Player_list
    {
        public string nickname;
        public int power;
        public long player_id;
        public int player_level;
        public int rank;
        public int win_count;
        public int playerIcon;
        public int playerFrame;
    }
}
