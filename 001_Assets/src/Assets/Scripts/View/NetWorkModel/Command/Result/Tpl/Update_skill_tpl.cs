/*
 * Command 16002 is paired with an array of SkillTplDown rows, each a skill template linked to a
 * hero by hero_id. A row carries a base level-up cost plus coin_bylv, and its display,
 * description, hurt and property fields are kept as strings.
 */
using System.Net.Sockets;
using Basic.Net.Protocol;

namespace NetProtocol
{
    public class SkillTplDown
    {
        public int id;

        public int hero_id;

        public int positon;

        public int base_lvup_coin;

        public int coin_bylv;

        public string base_display;

        public string display_bylv;

        public string name;

        public string desc;

        public string detail_desc;

        public int icon;

        public string hurt;

        public string skill_property_add;
    }

    [Cmd(16002, typeof(SkillTplDown[]), "更新技能描述配置", true)]
    public class Update_skill_tplCmd : Command
    {
    	public Update_skill_tplCmd(){}
    }
}
