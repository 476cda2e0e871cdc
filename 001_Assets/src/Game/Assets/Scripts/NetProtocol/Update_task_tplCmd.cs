/*
 * Declares command 16020, whose payload is a Tasklist array holding the task configuration.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
    
    [Cmd(16020, typeof(Tasklist[]), "更新任务配置", true)]
    public class Update_task_tplCmd : Command { 
	}
}
