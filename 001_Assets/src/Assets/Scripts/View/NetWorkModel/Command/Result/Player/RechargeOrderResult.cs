/*
 * Recharge_Order_Up sends a commodity id and an autorCode string. Recharge_Order_Down is tied to
 * command 13103 and returns sn, order id, extra info, pay amount and currency as strings, plus
 * item amount and item name.
 */
using System.Net.Sockets;
using Basic.Net.Protocol;
namespace NetProtocol
{
    public class Recharge_Order_Up
    {
        public int commodityId;

        public string autorCode;
    }

    public class Recharge_Order_Down
    {
        public short sn;

        public long orderId;

        public string exInfo;

        public string payAmount;

        public string payCurrency;

        public int itemAmount;

        public string itemName;
    }

	[Cmd(13103, typeof(Recharge_Order_Down), "获取订单ID", true)]
	public class Get_Recharge_Order_Id_Cmd : Command
	{
	    public Get_Recharge_Order_Id_Cmd()
		{
		}
    }
}
