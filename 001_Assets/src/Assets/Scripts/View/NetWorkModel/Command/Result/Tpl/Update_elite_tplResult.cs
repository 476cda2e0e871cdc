/*
 * Command 16024 is paired with an array of EliteBreakTplItem entries.
 */
using System.Net.Sockets;
using Basic.Net.Protocol;

namespace NetProtocol
{
    [Cmd(16024, typeof(EliteBreakTplItem[]), "更新精英副本重置配置", true)]
    public class Update_elite_tplCmd : Command
    {
        public Update_elite_tplCmd()
        {
        }
    }
}
