using Basic.Managers.Helper;

public class TreasureModule : BaseModule
{
    public TreasureModule() : base(null)
    {
    }

    protected override void _Start()
    {
        facade.RegisterMediator(new TreasureMediator());
    }

    protected override void _Dispose()
    {
        facade.RemoveMediator(TreasureMediator.NAME);
    }
}
