/*
 * Wires the activity feature into the PureMVC facade. Starting the module registers the proxy, the
 * mediator and the enter and wipe fight commands, and disposing it removes the same four entries
 * by name.
 */
using Basic.Managers;
using Basic.Logic;
using Basic.Managers.Helper;
using UnityEngine;
using PureMVC.Patterns;

public class ActivityModule : BaseModule
{
    public ActivityModule()
        : base(null)
    {

    }
    protected override void _Start()
    {
        facade.RegisterProxy(new ActivityProxy());
        facade.RegisterMediator(new ActivityMediator());
        facade.RegisterCommand(ActivityNotes.ENTER_ACTIVITY_FIGHT, typeof(EnterActivityFightCmd));
        facade.RegisterCommand(ActivityNotes.WIPE_ACTIVITY_FIGHT, typeof(WipeCopyAcitvityCmd));
        
    }
    /// <summary>
    /// Removal goes by the same names and note keys used at registration.
    /// </summary>
    protected override void _Dispose()
    {
        facade.RemoveProxy(ActivityProxy.NAME);
        facade.RemoveMediator(ActivityMediator.NAME);
        facade.RemoveCommand(ActivityNotes.ENTER_ACTIVITY_FIGHT);
        facade.RemoveCommand(ActivityNotes.WIPE_ACTIVITY_FIGHT);
    }
}
