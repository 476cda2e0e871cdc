/*
 * Declares command 16042, whose payload is an array of UpgradeSkillTplItem skill upgrade cost
 * rows.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
    
    [Cmd(16042, typeof(UpgradeSkillTplItem[]), "更新技能升级消耗配置", true)]
    public class Update_UpgradeSkillCostCmd : Command { }
}
