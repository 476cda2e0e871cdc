/*
 * EnchantingEquipUp names a hero template, an equipment slot and an array of item id and count
 * pairs. Command 15537 has a null type.
 */
using System.Net.Sockets;
using Basic.Net.Protocol;

namespace NetProtocol
{
    public class EnchantingEquipUp
    {
        public byte type;
        public int heroTplId;
        public byte equipPos;
        public EnchantingMaterial[] materials;
    }

    public class EnchantingMaterial
    {
        public int itemId;

        public int itemCount;
    }

    [Cmd(15537, null, "装备附魔", true)]
    public class EnchantingEquipCmd : Command
    {
        public EnchantingEquipCmd()
        {
        }
    }
}
