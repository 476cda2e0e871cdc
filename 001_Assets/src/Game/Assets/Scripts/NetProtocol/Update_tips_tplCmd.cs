/*
 * Declares command 16031, whose payload is TipsTplItem rows for the seven-day server opening
 * announcement.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
    
    [Cmd(16031, typeof(TipsTplItem[]), "更新开服七天公告配置", true)]
	public class Update_tips_tplCmd : Command { 
	}
}
