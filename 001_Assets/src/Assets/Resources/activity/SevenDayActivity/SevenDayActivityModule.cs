/*
 * Sets up the seven-day activity in the PureMVC facade: _Start registers its proxy, mediator and
 * the jump and exit commands, and _Dispose removes the same four by name.
 */
using UnityEngine;
using Basic.Managers.Helper;
using PureMVC.Patterns;


public class SevenDayActivityModule : BaseModule {

    public SevenDayActivityModule() : base(null) { }

    protected override void _Start()
    {
        facade.RegisterProxy(new SevenDayActivityProxy());
        facade.RegisterMediator(new SevenDayActivityMediator());
        // Commands are registered by type, so the facade creates a new SevenGotoCmd or
        // SevenExitPanel for each matching notification.
        facade.RegisterCommand(SevenDayActivityNotes.SEVEN_TASK_GOTO, typeof(SevenGotoCmd));
        facade.RegisterCommand(SevenDayActivityNotes.SEVEN_HIDE_TARGET_PANEL, typeof(SevenExitPanel));
    }

    protected override void _Dispose()
    {
        facade.RemoveProxy(SevenDayActivityProxy.NAME);
        facade.RemoveMediator(SevenDayActivityMediator.NAME);
        facade.RemoveCommand(SevenDayActivityNotes.SEVEN_TASK_GOTO);
        facade.RemoveCommand(SevenDayActivityNotes.SEVEN_HIDE_TARGET_PANEL);       
    }
}
