/*
 * Declares command 22003 with no payload type. Pvp_fight_resultUp carries a short is_win value, a
 * SpecialData process and the raw fight bytes.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
    [Cmd(22003, null, "pvp战斗结算", true)]
    public class Pvp_fight_resultCmd : Command { 
	}

    public class Pvp_fight_resultUp
    {
        public short is_win;
        public SpecialData process;
        public byte[] fight_data;
    }
}
