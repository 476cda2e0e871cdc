/*
 * Wires up the announcement feature. It registers the proxy first, whose registration requests the
 * announcement data, then maps ACTION_CLICK to AnnouncementCmd and registers the mediator;
 * disposal removes each of the three registrations by name.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;

using Basic.Managers;
using Basic.Managers.Helper;

public class AnnouncementModule : BaseModule {

    public AnnouncementModule(): base(null) {

    }

    override protected void _Start() {
        facade.RegisterProxy(new AnnouncementProxy());
        facade.RegisterCommand(AnnouncementNotes.ACTION_CLICK, typeof(AnnouncementCmd));

        facade.RegisterMediator(new AnnouncementMediator());
    }

     override protected void _Dispose() {
        facade.RemoveMediator(AnnouncementMediator.NAME);
        facade.RemoveProxy(AnnouncementProxy.NAME);
        facade.RemoveCommand(AnnouncementNotes.ACTION_CLICK);
    }

}
