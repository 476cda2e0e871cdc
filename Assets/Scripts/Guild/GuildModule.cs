using Basic.Managers.Helper;

// The guild, added from the town: its main view for a member, the guild list (join/create) otherwise.
// The guild's mediator and proxy are not part of the build yet (J36).
public class GuildModule : BaseModule
{
    public GuildModule() : base(null)
    {
    }

    protected override void _Start()
    {
        Pool.GetUI(GuildManager.instance.IsHaveGuild ? "GUI_GuildMainView" : "GUI_GuildEnterPanel");
    }
}
