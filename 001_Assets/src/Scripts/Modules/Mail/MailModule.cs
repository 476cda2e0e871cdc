/*
 * Registers the mail mediator, the proxy and the two read commands on start, and removes them on
 * dispose. Both read notes map to CmdReadMail, which branches on the notification name.
 */
using Basic.Managers.Helper;
using PureMVC.Interfaces;

/// <summary>
/// 邮箱模块类
/// </summary>
public class MailModule : BaseModule {

    public MailModule() : base(null)
    {
        
    }

    protected override void _Start()
    {
        facade.RegisterMediator(new MailMediator());
        facade.RegisterProxy(new MailProxy());
        // Each note needs its own registration even though both use the same command class.
        facade.RegisterCommand(MailNotes.READ_MAIL,typeof(CmdReadMail));
        facade.RegisterCommand(MailNotes.READ_ALL_MAIL,typeof(CmdReadMail));
    }

    protected override void _Dispose()
    {
        facade.RemoveProxy(MailProxy.NAME);
        facade.RemoveMediator(MailMediator.NAME);
        facade.RemoveCommand(MailNotes.READ_MAIL);
        facade.RemoveCommand(MailNotes.READ_ALL_MAIL);
    }
}
