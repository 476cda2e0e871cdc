/*
 * Declares command 22001, the pvp remaining-attempts query, with no payload type.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
    [Cmd(22001, null, "PVP查询剩余次数", false)]
    public class PVPCheckChallengeTime : Command { 
	}
}
