/*
 * SetQteSkillUp sends the chosen QTE byte. SetQteSkillDown is tied to command 14001 and returns a
 * byte id under a different field name.
 */
using System.Net.Sockets;
using Basic.Net.Protocol;

namespace NetProtocol
{
    public class SetQteSkillUp
    {
        public byte usingQte;
    }
    public class SetQteSkillDown
    {
        public byte usingQteId;
    }

    [Cmd(14001, typeof(SetQteSkillDown), "上传玩家锁定的QTE技能", true)]
    public class SetQteSkillCmd : Command
    {
        public SetQteSkillCmd()
        {
        }
    }
}
