/*
 * OnUnloadEquipment carries an item id, type, backpack slot, original slot and friendId.
 * UnloadEquipment is the id-and-slot form, and command 15531 has a null type.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
    public class OnUnloadEquipment
    {
        public long id;

        public long type;

        public short backpackLocation;

        public short originallyLocation;
      
        public long friendId;
    }
    public class UnloadEquipment
    {
        public long id;

        public short backpackLocation;
    }

    [Cmd(15531, null, "卸下装备", true)]
	public class UnLoadEquipmentCmd : Command
	{
		public UnLoadEquipmentCmd(){}
    }
}
