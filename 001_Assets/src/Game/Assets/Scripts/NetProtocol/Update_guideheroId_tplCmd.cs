/*
 * Declares command 16009, whose payload is a GuideHeroIdTPlItem array for the tutorial hero
 * configuration.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
    
    [Cmd(16009, typeof(GuideHeroIdTPlItem[]), "更新教程英雄配置", true)]
	public class Update_guideheroId_tplCmd : Command { 
	}
}
