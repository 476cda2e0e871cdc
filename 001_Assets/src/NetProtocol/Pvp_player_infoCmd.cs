/*
 * Declares command 21004, whose Pvp_player_infoDown combines the pvp attempt counters, two rank
 * values, a buy count and an array of Player_list_hero entries. Each of those entries carries its
 * own Player_pet_list array.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
    [Cmd(21004, typeof(Pvp_player_infoDown), "PVP玩家信息", false)]
    public class Pvp_player_infoCmd : Command
    { 
	}

    public class Pvp_player_infoDown
    {
        //pvp目前次数
        public int pvp_times;
        //pvp最大次数
        public int pvp_max_time;
        //pvp内部时间
        public int pvp_internal_time;
        //变身后的英雄信息
        public Player_list_hero[] pvp_fight_players;
        public int last_rank;
        public int pvp_rank;
        public int buy_pvp_time;

    }

    public class Player_list_hero
    {
        public string nickname;
        public int power;
        public long player_id;
        public int player_level;
        public int rank;
        public int win_count;
        public int playerIcon;
        public int playerFrame;
        /// <summary>
        /// This field reuses the Player_pet_list type that command 21010 returns.
        /// </summary>
        public Player_pet_list[] player_pet_list;
    }
}
