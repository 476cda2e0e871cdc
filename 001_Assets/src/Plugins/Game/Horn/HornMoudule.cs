/*
 * Module lifecycle hook that registers the horn mediator and proxy with the facade on start and
 * removes both by name on dispose.
 */
using UnityEngine;
using Basic;
using Basic.Managers.Helper;
using Basic.Managers;
using Wx;
using NetProtocol;

public class HornMoudule : BaseModule
{
    public HornMoudule() : base(null)
	{
		
	}

    protected override void _Start()
    {
        facade.RegisterMediator(new HornMediator());
        facade.RegisterProxy(new HornProxy());
    }
	protected override void _Dispose()
	{
		facade.RemoveMediator(HornMediator.NAME);
        facade.RemoveProxy(HornProxy.NAME);
	}
}
