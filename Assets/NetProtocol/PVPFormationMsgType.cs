namespace NetProtocol
{
    // formation kinds of the guild team messages (MutualFormation.type)
    public static class PVPFormationMsgType
    {
        public const byte GuildFightingDefence = FormationType.MineGuild;
    }
}
