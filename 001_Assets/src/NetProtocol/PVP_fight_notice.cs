/*
 * Declares command 21008, a notice that the player was attacked in pvp, with no payload type.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
	[Cmd(21008, null, "Pvp被打提示", true)]
	public class PVP_fight_notice : Command { 
	}
}
