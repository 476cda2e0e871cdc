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
        facade.RegisterCommand(Notice.READ_MAIL,typeof(CmdReadMail));
        facade.RegisterCommand(Notice.READ_ALL_MAIL,typeof(CmdReadMail));
    }

    protected override void _Dispose()
    {
        facade.RemoveProxy(MailProxy.NAME);
        facade.RemoveMediator(MailMediator.NAME);
        facade.RemoveCommand(Notice.READ_MAIL);
        facade.RemoveCommand(Notice.READ_ALL_MAIL);
    }
}
