/*
 * Registers the login screen's PureMVC parts when the module starts and removes them when it is
 * disposed.
 */
using Basic;
using Basic.Managers;
using Basic.Utils;
using Basic.Managers.Helper;


public class LoginModule : BaseModule
{
	public LoginModule() : base(null)
	{
	}
	protected override void _Start()
	{
        facade.RegisterMediator(new PlayerMediator());
        UnityEngine.Time.timeScale = 1.0f;
        facade.RegisterMediator(new LoginMediator());     
        facade.RegisterProxy(new LoginProxy());
	}
	/// <summary>
	/// Only the login mediator and proxy are removed; the player mediator registered in _Start
	/// stays.
	/// </summary>
	protected override void _Dispose()
	{
        facade.RemoveMediator(LoginMediator.NAME);
		facade.RemoveProxy(LoginProxy.NAME);
	}
}
