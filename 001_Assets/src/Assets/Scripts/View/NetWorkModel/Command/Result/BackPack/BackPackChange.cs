/*
 * Pairs command 15140 with BackPackChange, whose only content is an array of timed goods entries
 * (GoodsArrayExpire).
 */
using System.Net.Sockets;
using Basic.Net.Protocol;
namespace NetProtocol
{
    public class BackPackChange
    {
        public GoodsArrayExpire[] goodsArrayExpire;
    }

    [Cmd(15140, typeof(BackPackChange), "背包被更改", true)]
    class BackPackChangeCmd : Command
    {
        public BackPackChangeCmd()
        {
        }
    }
}
