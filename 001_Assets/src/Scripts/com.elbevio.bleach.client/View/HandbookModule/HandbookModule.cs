/*
 * Registers the handbook proxy and mediator when the module starts, and removes both by name when
 * it is disposed.
 */
using Basic.Managers.Helper;

public class HandbookModule : BaseModule
{
	public HandbookModule() : base()
	{
	}
	
	protected override void _Start()
	{
		facade.RegisterProxy(new HandbookProxy());
		
		facade.RegisterMediator(new HandbookMediator());
	}
	
	protected override void _Dispose()
	{		
		//移除代理
		facade.RemoveProxy(HandbookProxy.NAME);
		
		facade.RemoveMediator(HandbookMediator.NAME);
	}
}
