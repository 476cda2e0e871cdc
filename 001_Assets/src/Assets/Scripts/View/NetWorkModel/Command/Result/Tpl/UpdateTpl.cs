/*
 * Command 16000 is paired with an array of UpdateTplDown, each holding a config name and a version
 * string.
 */
using System.Net.Sockets;
using Basic.Net.Protocol;

namespace NetProtocol
{
    public class UpdateTplDown
    {
        public string tplName;

        public string tplVersion;
    }

    [Cmd(16000, typeof(UpdateTplDown[]), "更新TPL配置", true)]
	public class Update_tplCmd : Command
	{
    	public Update_tplCmd(){}
    }
}
