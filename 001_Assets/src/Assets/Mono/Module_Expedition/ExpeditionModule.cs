/*
 * Wires the expedition module into PureMVC. _Start registers the mediator, the proxy and the
 * command for ENGER_EXPEDITION_DOTA, and _Dispose removes each one under the same name.
 */
using UnityEngine;
using Basic.Managers;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using Basic.Net.Protocol;
using Basic.Managers.Helper;

// =======================================================================

public class ExpeditionModule : BaseModule {
    public ExpeditionModule() : base(null)
    {
    }

    protected override void _Start()
    {
        facade.RegisterMediator(new ExpeditionMediator());
        facade.RegisterProxy(new ExpeditionProxy());

        facade.RegisterCommand(ExpeditionNote.ENGER_EXPEDITION_DOTA, typeof(EnterExpeditionFightCmd));
    }

    protected override void _Dispose()
    {
        facade.RemoveMediator(ExpeditionMediator.NAME);
        facade.RemoveProxy(ExpeditionProxy.NAME);

        facade.RemoveCommand(ExpeditionNote.ENGER_EXPEDITION_DOTA);
    }
}
