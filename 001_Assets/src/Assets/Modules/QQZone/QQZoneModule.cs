/*
 * Registers QQZoneMediator and QQZoneProxy with the facade on start and removes both by name on
 * dispose.
 */
using Basic.Managers.Helper;

public class QQZoneModule : BaseModule
{
    public QQZoneModule() : base(null)
    {
    }

    protected override void _Start()
    {
        facade.RegisterMediator(new QQZoneMediator());
        facade.RegisterProxy(new QQZoneProxy());
    }

    protected override void _Dispose()
    {
        facade.RemoveMediator(QQZoneMediator.NAME);
        facade.RemoveProxy(QQZoneProxy.NAME);
    }
}
