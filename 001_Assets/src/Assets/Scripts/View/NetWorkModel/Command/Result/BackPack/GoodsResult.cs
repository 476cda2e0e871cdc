/*
 * Defines the item records used by the backpack. ItemData is the type paired with command 15510
 * and holds plain stacks (GoodsArray) and timed stacks (GoodsArrayExpire, which adds an int time).
 * GoodsProperty, SuccinctArray, Goods and GetOtherInfoEntity are further plain records with no
 * behaviour.
 */
using System.Net.Sockets;
using Basic.Net.Protocol;
namespace NetProtocol
{
	public class ItemData
	{
	    /// 背包物品
	    public GoodsArray[] goodsArray;
	    /// 背包限时物品
	    public GoodsArrayExpire[] goodsArrayExpire;
    }

    public class GoodsArray
    {
        public int goodsId;
        /// <summary>
        /// The count is a ushort, so a single stack ranges from 0 to 65535.
        /// </summary>
        public ushort goodsNum;
    }

    public class GoodsArrayExpire
    {
        public int goodsId;

        public ushort goodsNum;

        public int time;
    }


    public class GoodsProperty
    {
        public byte propertyId;
        public long propertyValue;
    }

    public class SuccinctArray
    {
        public short property;
        public short starLevel;
        public short propertyValue;
    }

    public class Goods
    {
        public long id;
        public long goodsId;
        public int location;

    }

    /// <summary>
    /// 获取其他玩家信息
    /// </summary>
    public class GetOtherInfoEntity
    {
        /// 需要获取信息的玩家id
        public long playerId;
    }

	[Cmd(15510, typeof(ItemData), "拉取玩家物品", true)]
	public class GetItemInfoCmd:Command
	{
    	public GetItemInfoCmd(){}
    }
}
