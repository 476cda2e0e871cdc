/*
 * Declares command 16027, which carries SevenDaysTplItem rows for the flash card seven-day
 * configuration.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
    [Cmd(16027, typeof(SevenDaysTplItem[]), "更新闪卡七天信息配置", true)]
    public class Update_SevenDaysCmd : Command { }
}
