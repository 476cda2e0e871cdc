/*
 * Declares command 22002 for entering a pvp battle. Request_pvp_battleUp holds opp_player_id and
 * the fightHeroList ids. Request_pvp_battleDown carries paired fields suffixed 1 and 2, plus
 * factor, addExp and an opp_heroes array whose entries list skills and equips by position.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
    /// <summary>
    /// 请求进入pvp战斗
    /// </summary>
    [Cmd(22002, typeof(Request_pvp_battleDown), "pvp战斗进入", true)]
    public class Request_pvp_battleCmd : Command
    {
    }

    public class Request_pvp_battleUp
    {
        public long opp_player_id;
        public int[] fightHeroList;
    }

    public class Request_pvp_battleDown
    {
        public short factor;
        public long opp_player_id;
        public string playerName1;
        public string playerName2;
        /// <summary>
        /// Icons are shorts here, while the rank and record types carry int icon fields.
        /// </summary>
        public short playerIcon1;
        public short playerIcon2;
        public int playerFrame1;
        public int playerFrame2;
        public byte playerLevel1;
        public byte playerLevel2;
        public int addExp;
        public PVP_Opp_heroes[] opp_heroes;
    }

    public class PVP_Opp_heroes
    {
        public int hero_id;
        public int hero_grade;
        public int hero_star;
        /// <summary>
        /// hero_lv is a byte, so it holds 0 to 255, while grade and star are ints.
        /// </summary>
        public byte hero_lv;
        public int  skinID;
        public PVP_Hero_skills[] hero_skills;
        public PVP_Hero_equips[] hero_equips;
    }
    public class PVP_Hero_skills
    {
        public byte hero_skill_pos;
        public int hero_skill_id;
    }

    public class PVP_Hero_equips
    {
        public byte hero_equip_pos;
        public int hero_equip_id;
        public int hero_ench_lv;
    }
}
