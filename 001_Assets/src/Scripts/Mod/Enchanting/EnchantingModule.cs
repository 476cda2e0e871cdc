/*
 * Starts the enchanting feature by registering its proxy and then its mediator with the facade,
 * and removes both by name when disposed.
 */
using Basic.Managers.Helper;
using PureMVC.Patterns;

public class EnchantingModule : BaseModule
{
    public EnchantingModule()
        : base(null)
    {
    }

    protected override void _Start()
    {
        facade.RegisterProxy(new EnchantingProxy());
        facade.RegisterMediator(new EnchantingMediator());
    }

    protected override void _Dispose()
    {
        facade.RemoveProxy(EnchantingProxy.NAME);
        facade.RemoveMediator(EnchantingMediator.NAME);
    }
}
