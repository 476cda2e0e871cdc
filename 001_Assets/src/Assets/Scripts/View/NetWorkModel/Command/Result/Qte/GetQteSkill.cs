/*
 * Command 14000 is paired with GetQteSkillData, which holds a byte array of owned QTE ids and the
 * byte id currently in use.
 */
using System.Net.Sockets;
using Basic.Net.Protocol;

namespace NetProtocol
{
    public class GetQteSkillData
    {
        public byte[] qtes;

        public byte usingQte;
    }

    [Cmd(14000, typeof(GetQteSkillData), "拉取拥有的QTE技能", true)]
    public class GetQteSkillCmd : Command
    {
        public GetQteSkillCmd()
        {
        }
    }
}
