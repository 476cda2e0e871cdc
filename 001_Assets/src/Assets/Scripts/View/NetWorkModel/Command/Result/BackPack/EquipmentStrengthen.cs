/*
 * EquipmentStrengthenComplete reports an item id with three byte counters.
 * EquipmentStrengthenRsult is a single result byte and is the type paired with command 15535.
 */
using System.Net.Sockets;
using Basic.Net.Protocol;
namespace NetProtocol
{
    public class EquipmentStrengthenComplete
    {
        public long id;

        public byte strengthenNum;

        public byte critNum;

        public byte crazyNum;
    }

    public class EquipmentStrengthenRsult
    {
        public byte result;
    }

    [Cmd(15535, typeof(EquipmentStrengthenRsult), "装备强化", true)]
    public class EquipmentStrengthenCmd : Command
    {
        public EquipmentStrengthenCmd()
        {
        }
    }
}
