/*
 * Registers the settings mediator, the proxy and the BIND_MAIL command when the module starts, and
 * removes the same three by name when it is disposed.
 */
using Basic.Managers.Helper;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class SetupModule : BaseModule
{
    public SetupModule():base(null)
    {
    }

    protected override void _Start()
    {
        facade.RegisterMediator(new SetupMediator());
        facade.RegisterProxy(new SetupProxy());
        facade.RegisterCommand(SetupNotes.BIND_MAIL,typeof(CmdBindMail));
    }

    protected override void _Dispose()
    {
        facade.RemoveMediator(SetupMediator.NAME);
        facade.RemoveProxy(SetupProxy.NAME);
        facade.RemoveCommand(SetupNotes.BIND_MAIL);
    }
}
