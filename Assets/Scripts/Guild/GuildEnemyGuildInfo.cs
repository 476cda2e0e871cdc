// What the guild fight shows of the enemy guild (GuildEnemyGuildInfoPanel).
public class GuildEnemyGuildInfo
{
    public long guildId;
    public string guildName;
    public string guildOwnerName;
    public int guildMemberNum;
    public int guildPower;
    public int guildRank;
    public int guildRate;
}
