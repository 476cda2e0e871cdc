/*
 * Declares command 16037 as Update_recommond_hero_tplCmd, which carries RecommodHeroTplItem hero
 * recommendation rows.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
    
    [Cmd(16037, typeof(RecommodHeroTplItem[]), "更新英雄推荐配置表", true)]
    public class Update_recommond_hero_tplCmd : Command { 
	}
}
