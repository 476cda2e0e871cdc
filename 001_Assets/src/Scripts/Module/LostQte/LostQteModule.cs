/*
 * Registers the LostQte mediator and proxy when the module starts and removes both by name on
 * dispose, so the proxy's protocol listeners are added and removed with the module.
 */
using Basic.Managers.Helper;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using Basic;
using Basic.Managers;
using Basic.Net.Protocol;

public class LostQteModule : BaseModule
{
    public LostQteModule()
        : base(null)
    {
    }

    protected override void _Start()
    {
        facade.RegisterMediator(new LostQteMediator()); 
        facade.RegisterProxy(new LostQteProxy());
    }

    protected override void _Dispose()
    {
        facade.RemoveMediator(LostQteMediator.NAME);
        facade.RemoveProxy(LostQteProxy.NAME);
    }

}
