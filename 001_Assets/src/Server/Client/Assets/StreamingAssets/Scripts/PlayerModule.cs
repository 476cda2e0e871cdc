/*
 * Wires the player feature into PureMVC. _Start registers the mediator, the proxy and PlayerCmd
 * for the icon and name change notes, and _Dispose removes the same entries by name.
 */
using Basic.Managers.Helper;
using PureMVC.Interfaces;
public class PlayerModule : BaseModule
{
    public PlayerModule() : base(null) { }

    protected override void _Start()
    {
        facade.RegisterMediator(new PlayerMediator());
        facade.RegisterProxy(new PlayerProxy());

        facade.RegisterCommand(PlayerNote.MOTIFY_PLAYERICON, typeof(PlayerCmd));
        facade.RegisterCommand(PlayerNote.MOTIFY_PLAYERNAME, typeof(PlayerCmd));

    }
    protected override void _Dispose()
    {
        facade.RemoveMediator(PlayerMediator.NAME);
        facade.RemoveProxy(PlayerProxy.NAME);

        facade.RemoveCommand(PlayerNote.MOTIFY_PLAYERICON);
        facade.RemoveCommand(PlayerNote.MOTIFY_PLAYERNAME);
    }
}
