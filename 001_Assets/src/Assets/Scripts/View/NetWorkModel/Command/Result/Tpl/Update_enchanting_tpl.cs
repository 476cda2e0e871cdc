/*
 * Command 16001 is paired with an array of EnchantingTplDown rows. Each row carries an equip
 * grade, int costs and a convert rate, with enchanting_exp kept as a string.
 */
using System.Net.Sockets;
using Basic.Net.Protocol;

namespace NetProtocol
{
    public class EnchantingTplDown
    {
        public int equip_grade;

        public string enchanting_exp;

        public int enchanting_cost;

        public int convert_rate;

        public int diamond_cost;
    }

    [Cmd(16001, typeof(EnchantingTplDown[]), "更新附魔配置", true)]
    public class Update_enchanting_tplCmd : Command
    {
    	public Update_enchanting_tplCmd(){}
    }
}
