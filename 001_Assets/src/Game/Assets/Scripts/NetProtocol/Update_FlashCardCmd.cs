/*
 * Declares command 16026, whose payload is a FlashCardTplItem array for the flash card detail
 * configuration.
 */
using Basic.Net.Protocol;


namespace NetProtocol
{

    [Cmd(16026, typeof(FlashCardTplItem[]), "更新闪卡具体信息配置", true)]
    public class Update_FlashCardCmd : Command { }
}
