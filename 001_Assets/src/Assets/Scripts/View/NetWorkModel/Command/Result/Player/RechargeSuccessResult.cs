/*
 * Command 13104 is paired with Recharge_Success_Down. It reports cash, diamonds, a pay source, an
 * order id, a transaction id string, a deliver id and the pay channel.
 */
using System.Net.Sockets;
using Basic.Net.Protocol;

namespace NetProtocol
{
    public class Recharge_Success_Down
    {
        public int cash;

        public int diamond;

        public short paySource;

        public long orderId;

        public string txnId;

        public long deliverId;

        public string payChannel;
    }

	[Cmd(13104, typeof(Recharge_Success_Down), "充值成功", true)]
	public class Recharge_Success_Cmd : Command
	{
	    public Recharge_Success_Cmd()
		{
		}
    }
}
