/*
 * Registers the notices proxy and mediator with the facade on start, and removes both by name on
 * dispose.
 */
using UnityEngine;
using Basic.Managers.Helper;

public class NoticesModule : BaseModule {
    public NoticesModule() : base(null) {
    }

    protected override void _Start() {          
        facade.RegisterProxy(new NoticesProxy());
		facade.RegisterMediator(new NoticesMediator());
    }

    protected override void _Dispose() {
        facade.RemoveProxy(NoticesProxy.NAME);
        facade.RemoveMediator(NoticesMediator.NAME);
    }
}
