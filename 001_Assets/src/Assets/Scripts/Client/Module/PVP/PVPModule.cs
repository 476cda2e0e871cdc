/*
 * Wires the PVP feature into the PureMVC facade. _Start registers PVPProxy, PVPMediator and the
 * command classes keyed by PVPNote names, and _Dispose removes the same set.
 */
using Basic;
using Basic.Managers.Helper;

public class PVPModule : BaseModule
{
    public PVPModule() : base(null)
    {

    }
    protected override void _Start()
    {
		// The proxy is registered before the mediator and removed after it, so PVPProxy stays
		// registered for the mediator's whole lifetime.
		facade.RegisterProxy(new PVPProxy());
		facade.RegisterMediator(new PVPMediator());
		
		
		// Eight notes share PVPCmd. Each registration here needs a matching RemoveCommand in
		// _Dispose.
		facade.RegisterCommand(PVPNote.CHALLENGE_PLAYER, typeof(PVPCmd));
		facade.RegisterCommand(PVPNote.CHECK_CHALLENGE_TIME, typeof(PVPCmd));
		facade.RegisterCommand(PVPNote.RESET_PVP_DATA, typeof(PVPCmd));
		facade.RegisterCommand(PVPNote.PVP_RECHARGE, typeof(PVPCmd));
		facade.RegisterCommand(PVPNote.GET_PVP_RECORD_PANEL_INFO, typeof(PVPCmd));
		facade.RegisterCommand(PVPNote.UPDATE_PVP_PANEL, typeof(PVPCmd));
		facade.RegisterCommand(PVPNote.REQUEST_PVP_RECORD, typeof(PVPCmd));
		facade.RegisterCommand(PVPNote.SHARE_PVP_RECORD, typeof(PVPCmd));
		facade.RegisterCommand(PVPNote.ENTER_PVP_DOTA, typeof(EnterPVPFightCmd));
		facade.RegisterCommand(PVPNote.REPLAY_PVP_RECORD, typeof(EnterPVPRePlayCmd));
    }
    protected override void _Dispose()
    {
		facade.RemoveMediator(PVPMediator.NAME);
		facade.RemoveProxy(PVPProxy.NAME);
		
		facade.RemoveCommand(PVPNote.CHALLENGE_PLAYER);
		facade.RemoveCommand(PVPNote.CHECK_CHALLENGE_TIME);
		facade.RemoveCommand(PVPNote.RESET_PVP_DATA);
		facade.RemoveCommand(PVPNote.PVP_RECHARGE);
		facade.RemoveCommand(PVPNote.GET_PVP_RECORD_PANEL_INFO);
		facade.RemoveCommand(PVPNote.UPDATE_PVP_PANEL);
		facade.RemoveCommand(PVPNote.REQUEST_PVP_RECORD);
		facade.RemoveCommand(PVPNote.SHARE_PVP_RECORD);
		facade.RemoveCommand(PVPNote.ENTER_PVP_DOTA);
		facade.RemoveCommand(PVPNote.REPLAY_PVP_RECORD);
    }
}
