/*
 * Registers the mediator and proxy when the module starts, and removes both by name when it is
 * disposed.
 */
using UnityEngine;
using Basic.Managers.Helper;

public class LimitedTimeModule : BaseModule 
{
	public LimitedTimeModule():base(null)
	{
		
	}

	protected override void _Start ()
	{
		facade.RegisterMediator(new LimitedTimeMediator());

		facade.RegisterProxy(new LimitedTimeProxy());
	}

	protected override void _Dispose ()
	{
		facade.RemoveMediator(LimitedTimeMediator.Name);
		facade.RemoveProxy(LimitedTimeProxy.NAME);
	}



}
