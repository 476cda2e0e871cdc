/*
 * Registers a social proxy and mediator with the shared facade on start, then removes both by
 * their names on dispose.
 */
using UnityEngine;
using Basic.Managers.Helper;

public class SocialModule : BaseModule {
	public SocialModule() : base(null)
	{
		
	}

	protected override void _Start()
	{
		facade.RegisterProxy(new SocialProxy());
		facade.RegisterMediator(new SocialMediator());
	}
	protected override void _Dispose()
	{

		//remove all helper instances
		facade.RemoveProxy(SocialProxy.NAME);
		facade.RemoveMediator(SocialMediator.NAME);
	}
}
