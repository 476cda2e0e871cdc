/*
 * On start, registers TreasureMediator and maps ENTER_TREASURE_FIGHT to EnterTreasureCmd on the
 * facade. On dispose, it removes both by the same mediator name and note.
 */
using Basic.Managers.Helper;

public class TreasureModule : BaseModule
{
    public TreasureModule() : base(null)
    {
    }

    protected override void _Start()
    {
        facade.RegisterMediator(new TreasureMediator());
        facade.RegisterCommand(TreasureNotes.ENTER_TREASURE_FIGHT, typeof(EnterTreasureCmd));
    }

    protected override void _Dispose()
    {
        facade.RemoveMediator(TreasureMediator.NAME);
        facade.RemoveCommand(TreasureNotes.ENTER_TREASURE_FIGHT);
    }
}
