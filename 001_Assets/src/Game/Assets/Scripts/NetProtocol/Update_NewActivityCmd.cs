/*
 * Declares command 16025, whose payload is an array of Activity configuration entries.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{

    [Cmd(16025, typeof(Activity[]), "更新活动配置", true)]
    public class Update_NewActivityCmd : Command { 
	}
}
