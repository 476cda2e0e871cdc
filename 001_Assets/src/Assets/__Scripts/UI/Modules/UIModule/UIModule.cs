/*
 * Module lifecycle for the shared UI layer: starting registers UIProxy and UIMediator with the
 * facade, and disposing removes both by name.
 */
using UnityEngine;
using Basic.Managers.Helper;

public class UIModule : BaseModule
{
	public UIModule() : base(null) { }
	/*
	 * @重写该方法做模块开启时要做的事情
	 * eg:Facade.Instace.Register....
	 * 		UI展示
	 * 		etc.
	 * */
	protected override void _Start()
	{
        facade.RegisterProxy(new UIProxy());
        facade.RegisterMediator(new UIMediator());
	}
	/*
	 * @重写该方法做模块释放时要做的事情
	 * eg:
	 *    Facade.Instance.Remove...
	 *    关闭UI
	 * */
	protected override void _Dispose()
	{
     
        facade.RemoveProxy(UIProxy.NAME);
        facade.RemoveMediator(UIMediator.NAME);
	}
}
