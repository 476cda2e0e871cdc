/*
 * OnEquipment holds an original id, type and backpack slot next to a new id, type and equipment
 * slot, plus a friendId. Equipment is the byte-sized id, object and location form, and
 * EquipmentCmd carries number 15530 with a null type.
 */
using System.Net.Sockets;
using Basic.Net.Protocol;
namespace NetProtocol
{
    public class OnEquipment
    {
        public long originallyId;
        public long originallyType;
        public short backpackLocation;
        public long newId;
        public long newType;
        public short equipmentLocation;
        public long friendId;
    }

    public class Equipment
    {
        public long equipmentId;
        public byte equipmentObject;
        public byte equipmentLocation;
    }

    [Cmd(15530, null, "装备物品", true)]
    public class EquipmentCmd : Command
    {
        public EquipmentCmd()
        {}
    }
}
