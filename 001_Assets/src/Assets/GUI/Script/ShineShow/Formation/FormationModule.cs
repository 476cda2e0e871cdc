/*
 * Registers the formation proxy, built from the module data as a MutualFormation, before the
 * mediator, because the mediator's OnRegister reads the proxy's type to open the panel. Dispose
 * removes them in the reverse order.
 */
using PureMVC.Patterns;
using PureMVC.Interfaces;
using Basic.Managers.Helper;


    public class FormationModule : BaseModule
    {
        public FormationModule() : base(null) { }

        protected override void _Start()
        {
            facade.RegisterProxy(new FormationProxy(_data as MutualFormation));
            facade.RegisterMediator(new FormationMediator());
        }

        protected override void _Dispose()
        {
            facade.RemoveMediator(FormationMediator.NAME);
            facade.RemoveProxy(FormationProxy.NAME);
        }
    }
