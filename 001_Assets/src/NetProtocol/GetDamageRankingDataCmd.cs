/*
 * Declares command 21016, whose payload is an array of DamageRankingDataDown rows. Each row holds
 * player profile fields, such as id, icon, frame, level, VIP and name, together with an int damage
 * value.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
    /// <summary>
    /// 获取公会成员对于章节的伤害排名
    /// </summary>
    [Cmd(21016,typeof(DamageRankingDataDown[])," 公会成员的章节伤害总排名", true)]
    public class GetDamageRankingDataCmd : Command
    { 
	}

    public class DamageRankingDataDown { 
		public long playerID;
		public string headIcon;
		public int headFrame;
		public int playerLevel;
		public byte playerVip;
		public string playerName;
		public int damageValue;
    }
}
