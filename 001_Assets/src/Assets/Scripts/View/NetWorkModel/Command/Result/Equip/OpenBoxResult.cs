/*
 * Command 15538 is paired with OpenBoxResultDown, which holds a box id and an array of GoodsSpec
 * results.
 */
using System.Net.Sockets;
using Basic.Net.Protocol;
namespace NetProtocol
{
    public class OpenBoxResultDown
    {
        public int boxId;

        public GoodsSpec[] results;
        
    }
    [Cmd(15538, typeof(OpenBoxResultDown), "打开宝箱成功", true)]
    public class OpenBoxResultCmd : Command
    {
        public OpenBoxResultCmd()
        {
        }
    }
}
