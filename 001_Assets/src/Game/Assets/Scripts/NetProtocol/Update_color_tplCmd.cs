/*
 * Declares command 16008, whose payload is an EquipColor array used as the color configuration.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
   [Cmd(16008, typeof(EquipColor[]), "更新颜色配置", true)]
	public class Update_color_tplCmd : Command { 
	}
}
