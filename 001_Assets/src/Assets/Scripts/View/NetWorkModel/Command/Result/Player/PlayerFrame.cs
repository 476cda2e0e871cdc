/*
 * FrameUp sends one frame id, and command 13113 has a null type.
 */
using System.Net.Sockets;
using Basic.Net.Protocol;
namespace NetProtocol
{
    public class FrameUp
    {
        public int frameId;

        /// <summary>
        /// Declaring this constructor removes the implicit parameterless one, so every FrameUp is
        /// built with a given frame id.
        /// </summary>
        public FrameUp(int frameId)
        {
            this.frameId = frameId;
        }
    }

    [Cmd(13113, null, "设置战队边框", true)]
    public class GetPlayerFrameListDown_Cmd : Command
    {
        public GetPlayerFrameListDown_Cmd()
        {
        }
    }
}
