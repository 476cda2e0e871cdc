/*
 * Declares command 16028, whose payload is an array of QteTplItem configuration rows.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
    
    [Cmd(16028, typeof(QteTplItem[]), "更新Qte配置", true)]
    public class Update_QteTplCmd : Command { }
}
