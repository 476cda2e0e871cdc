/*
 * Owns GuideMediator's lifetime: registers it on start and removes it on dispose. The static
 * passed-check answers through the mediator and returns true whenever none is registered.
 */
using Basic.Managers.Helper;

public class GuideModule : BaseModule
{
    public GuideModule() : base(null) { }

    protected override void _Start()
    {
        facade.RegisterMediator(new GuideMediator());
    }

    protected override void _Dispose()
    {
        facade.RemoveMediator(GuideMediator.NAME);
    }

    public static bool IsToturialPassed(ToturialType type)
    {
        GuideMediator m = facade.RetrieveMediator(GuideMediator.NAME) as GuideMediator;
        if (m != null)
        {
            return m.IsToturialPassed(type);
        }
        else
        {
            return true;
        }
    }
}
