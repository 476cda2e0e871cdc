/*
 * Command 14002 is paired with UpdateQteSkillDown, which holds a type byte and a QTE id byte.
 */
using System.Net.Sockets;
using Basic.Net.Protocol;

namespace NetProtocol
{
    public class UpdateQteSkillDown
    {
        public byte type;

        public byte qteId;
    }

    [Cmd(14002, typeof(UpdateQteSkillDown), "更新QTE技能", true)]
    public class UpdateQteSkillCmd : Command
    {
        public UpdateQteSkillCmd()
        {
        }
    }
}
