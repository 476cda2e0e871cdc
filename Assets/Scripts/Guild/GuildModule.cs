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
        foreach (string note in _mercenaryNotes) facade.RegisterCommand(note, typeof(GuildMercenaryCmd));
        Pool.GetUI(GuildManager.instance.IsHaveGuild ? "GUI_GuildMainView" : "GUI_GuildEnterPanel");
    }

    private static readonly string[] _mercenaryNotes =
    {
        GuildNotes.GET_ALL_MERCENARIES, GuildNotes.GET_MERCENARY_DETAIL_INFO, GuildNotes.DISPATCH_MERCENARY, GuildNotes.RECALL_MERCENARY,
    };

    protected override void _Dispose()
    {
        foreach (string note in _mercenaryNotes) facade.RemoveCommand(note);
        facade.RemoveMediator(GuildMediator.NAME);
    }
}
