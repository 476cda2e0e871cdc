// GuildMemberItem.MemberInfo display types (1 applicant, 2 guild member)
public static class PanelItemUpdate
{
    public enum InfoType
    {
        GUILD_MEMBER_MANAGER = 2,
    }
}
