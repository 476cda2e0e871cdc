/*
 * Declares command 22004, which clears the pvp cooldown; it passes null, so no payload type is
 * bound.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
    [Cmd(22004, null, "清除pvp的cd时间", true)]
    public class Clear_pvp_cd_timeCmd : Command
    {

    }
}
