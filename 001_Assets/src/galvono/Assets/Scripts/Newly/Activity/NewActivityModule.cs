/*
 * Registers the activity proxy, mediator and command mappings on start and removes the same
 * entries by name on dispose. Both request notifications map to one command class, which branches
 * on the notification name.
 */
using UnityEngine;
using PureMVC.Patterns;
using Basic.Managers.Helper;
using Basic.Managers;

public class NewActivityModule: BaseModule
{
    public NewActivityModule():base(null) {}

    protected override void _Start()
    {
        facade.RegisterProxy(new NewActivityProxy());
        facade.RegisterMediator(new NewActivityMediator());

        facade.RegisterCommand(NewActivityNotes.GET_NEW_ACTIVITY_LIST, typeof(NewActivityCmd));
        facade.RegisterCommand(NewActivityNotes.CLAIM_REWARDS, typeof(NewActivityCmd));
    }

    protected override void _Dispose()
    {
        facade.RemoveProxy(NewActivityProxy.NAME);
        facade.RemoveMediator(NewActivityMediator.NAME);

        facade.RemoveCommand(NewActivityNotes.GET_NEW_ACTIVITY_LIST);
        facade.RemoveCommand(NewActivityNotes.CLAIM_REWARDS);
    }
}
