using Basic.Managers.Helper;

// The guild, added from the town: its main view for a member, the guild list (join/create) otherwise.
// GuildProxy holds the guild's lists between visits: registered once, kept.
public class GuildModule : BaseModule
{
    public GuildModule() : base(null)
    {
    }

    protected override void _Start()
    {
        if (facade.RetrieveProxy(GuildProxy.NAME) == null) facade.RegisterProxy(new GuildProxy());
        facade.RegisterMediator(new GuildMediator());
        Pool.GetUI(GuildManager.instance.IsHaveGuild ? "GUI_GuildMainView" : "GUI_GuildEnterPanel");
    }

    protected override void _Dispose()
    {
        facade.RemoveMediator(GuildMediator.NAME);
    }
}
