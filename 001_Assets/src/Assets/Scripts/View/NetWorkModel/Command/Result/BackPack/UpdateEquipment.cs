/*
 * EquipmentData has the fields of OnEquipment in EquipAndLoad.cs minus friendId, and it is the
 * type paired with command 15529.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
    public class EquipmentData
    {
        public long originallyId;
        public long originallyType;
        public short backpackLocation;
        public long newId;
        public long newType;
        public short equipmentLocation;
    }

    [Cmd(15529, typeof(EquipmentData), "更新装备", true)]
    public class UpdateEquipmentCmd : Command
	{
        public UpdateEquipmentCmd() { }
    }
}
