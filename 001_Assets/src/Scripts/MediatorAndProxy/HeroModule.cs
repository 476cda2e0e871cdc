/*
 * Registers the hero proxy and HeroMediator with the facade on start, and removes both by name on
 * dispose.
 */
using UnityEngine;
using Basic.Managers.Helper;

public class HeroModule : BaseModule {

    public HeroModule()
        : base(null) {

    }

    protected override void _Start() {
        facade.RegisterProxy(new HeroProxy());
        facade.RegisterMediator(new HeroMediator());

    }

    protected override void _Dispose() {
        facade.RemoveProxy(HeroProxy.NAME);
        facade.RemoveMediator(HeroMediator.NAME);
    }
}
