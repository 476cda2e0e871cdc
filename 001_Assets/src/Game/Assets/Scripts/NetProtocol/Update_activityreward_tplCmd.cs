/*
 * Declares command 16022, whose payload is an ActivityRewardItem array of activity dungeon
 * rewards.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
    
    [Cmd(16022, typeof(ActivityRewardItem[]), "更新活动副本奖励配置", true)]
    public class Update_activityreward_tplCmd : Command { 
	}
}
