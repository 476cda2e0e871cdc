/*
 * Holds the shapes for opening a slot (OpenLattice) and for forging and wearing equipment; each of
 * the two result classes is one byte.
 */
using System.Net.Sockets;
using Basic.Net.Protocol;
namespace NetProtocol
{
    public class OpenLattice
    {
        public byte goodsType;
        public short openLocation;
    }

    public class EquipmentForgingComplete
    {
        public int id;
    }

    public class EquipmentForgingRsult
    {
        public byte result;
    }

    /// <summary>
    /// This attribute binds WearEquipCmd to number 15534 and to EquipmentForgingRsult.
    /// </summary>
    [Cmd(15534, typeof(EquipmentForgingRsult), "装备锻造", true)]
    public class WearEquipCmd : Command
    {
        public WearEquipCmd() { }
    }

    public class WearEquipmentUp
    {
        public int id;
        public byte pos;
    }

    public class WearEquipResult
    {
        public byte result;
    }

    /// <summary>
    /// This attribute binds EquipmentForgingCmd to number 15536 and to WearEquipResult.
    /// </summary>
    [Cmd(15536, typeof(WearEquipResult), "穿戴装备", true)]
    public class EquipmentForgingCmd : Command
    {
        public EquipmentForgingCmd() { }
    }
}
