/*
 * Declares command 21017 and its nested payload. TeamHighestDamageDataDown holds the fastest guild
 * and its completion time, plus one player's profile with firstTime and guild name, and an array
 * of HighestDamageData rows. Each row repeats the player profile fields and adds a damage value
 * and a TeamCopyRankHeroData array listing that player's heroes by id, star, grade and level.
 */
using Basic.Net.Protocol;

namespace NetProtocol
{
    /// <summary>
    /// 获取本服关卡伤害最高的排名数据
    /// </summary>
    [Cmd(21017, typeof(TeamHighestDamageDataDown), " 章节的全服伤害排名，包括首杀记录", true)]
    public class GetTeamHighestDamageDataCmd : Command
    { 
	}

    public class TeamHighestDamageDataDown {
        public long    fastestGuildId;
        public string  fastestGuildName;
        public string  fastestGuildIcon;
        public int  fastestGuildFrame;
        public int      fastestCompleteTime;
        public long     playerId;
		public string   headIcon;
		public int   headFrame;
		public int   playerLevel;
        public byte     playerVip;
        public string   playerName;
        public int      firstTime;
        public string   guildName;
        public HighestDamageData[] highestDamageDatas;
    }

    public class HighestDamageData{
		public long     playerId;
		public string   headIcon;
		public int   headFrame;
		public int   playerLevel;
        public byte     playerVip;
        public string   playerName;
        public int      damageValue;
        public string   guildName;
        public TeamCopyRankHeroData[] heroDatas;
    }

    public class TeamCopyRankHeroData{
        public int      heroId;
        public byte     heroStar;
        public byte     heroGrade;
        /// <summary>
        /// heroLevel is a short, so values above 32767 do not fit, while star and grade are bytes
        /// limited to 0 to 255.
        /// </summary>
        public short    heroLevel;
    }
}
