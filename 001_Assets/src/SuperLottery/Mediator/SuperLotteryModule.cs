/*
 * Registers the lottery proxy before the mediator on start, and removes both by name on dispose,
 * mediator first.
 */
using Basic.Managers.Helper;

public class SuperLotteryModule : BaseModule
{
    public SuperLotteryModule()
        : base(null)
    {

    }

    protected override void _Start()
    {
        facade.RegisterProxy(new SuperLotteryProxy());
        facade.RegisterMediator(new SuperLotteryMediator());
    }

    protected override void _Dispose()
    {
        facade.RemoveMediator(SuperLotteryMediator.NAME);
        facade.RemoveProxy(SuperLotteryProxy.NAME);
    }
}
