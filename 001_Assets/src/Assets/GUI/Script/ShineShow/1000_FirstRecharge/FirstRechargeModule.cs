/*
 * Ties the first-recharge mediator to the module's lifetime: it is registered on start and removed
 * by name on dispose.
 */
using PureMVC.Patterns;
using PureMVC.Interfaces;
using Basic.Managers;
using Basic.Managers.Helper;

public class FirstRechargeModule :BaseModule
{

    public FirstRechargeModule() : base(null) { }

    protected override void _Start()
    {
        facade.RegisterMediator(new FirstRechargeMediator());
    }
    protected override void _Dispose()
    {
        facade.RemoveMediator(FirstRechargeMediator.NAME);
    }
}
