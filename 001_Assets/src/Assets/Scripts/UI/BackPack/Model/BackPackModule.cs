/*
 * Registers the backpack mediator, proxy and one command type, BackPackCmd, under four note names:
 * its own NAME plus arrange, sell and use. _Dispose removes each registration by the same names,
 * so any name added in _Start needs a matching removal there.
 */
using Basic.Managers;
using Basic.Managers.Helper;
using PureMVC.Interfaces;

public class BackPackModule : BaseModule {

    public BackPackModule() : base (null) {

    }

    override protected void _Start() {
        facade.RegisterMediator(new BackPackMediator());
        facade.RegisterProxy(new BackPackProxy());
        facade.RegisterCommand(BackPackCmd.NAME, typeof(BackPackCmd));
        facade.RegisterCommand("arrange_backpack", typeof(BackPackCmd));
        facade.RegisterCommand("sell_goods", typeof(BackPackCmd));
        facade.RegisterCommand("use_goods", typeof(BackPackCmd));
    }

    override protected void _Dispose() {
        facade.RemoveMediator(BackPackMediator.NAME);
        facade.RemoveProxy(BackPackProxy.NAME);
        facade.RemoveCommand(BackPackCmd.NAME);
        facade.RemoveCommand("arrange_backpack");
        facade.RemoveCommand("sell_goods");
        facade.RemoveCommand("use_goods");
    }


}
