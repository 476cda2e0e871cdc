/*
 * Command 16003 is paired with an array of EquipTplDown rows, each one equipment template. A row
 * holds display fields, combat stats as ints, forging and level-up costs, and colour and
 * extra-skill values.
 */
using System.Net.Sockets;
using Basic.Net.Protocol;

namespace NetProtocol
{
    public class EquipTplDown
    {
        public int id;

        public string name;

        public string desc;

        public int icon;

        public int strength;

        public int intelligence;

        public int agility;

        public int maxhealth;

        public int maxenergy;

        public int attack;

        public int magic;

        public int defense;

        public int antimagic;

        public int phycrit;

        public int magiccrit;

        public int hpspeed;

        public int mpspeed;

        public int phypen;

        public int magicpen;

        public int vampire;

        public int cure;

        public int dodge;

        public int energycostdec;

        public int attackdistance;

        public int attackspeed;

        public int movespeed;
        
        public int forgingcost;

        public int forginglevel;

        public int lvup_need_coin;

        /// <summary>
        /// This is held as a string while lvup_need_coin and forgingcost are ints, so the item list
        /// must be parsed before use.
        /// </summary>
        public string lvup_need_items;

        public int gradeColor;

        public int addSkillLevel;

        public int silenceDefend;

        public int desTimer;

        public int equipHitrate;
    }

    [Cmd(16003, typeof(EquipTplDown[]), "更新装备配置", true)]
    public class Update_equip_tplCmd : Command
    {
        public Update_equip_tplCmd()
        {
        }
    }
}
