/*
 * Returns the game to the login screen. It clears extra modules and open panels, closes the
 * socket, and empties the sender, the watchers and each listed manager. It then switches to
 * LoginModule and starts a platform login through LoginProxy. One lazily created instance serves
 * all callers.
 */
using System;
using PureMVC.Interfaces;
using Basic;
using Basic.Managers;
using Basic.Utils;
using PureMVC.Patterns;

public class LoginHelper
{
	private static LoginHelper _instance = null;
	public static LoginHelper instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = new LoginHelper();
			}
			return _instance;
		}
	}
	public void ReLogin()
	{
        //默认回登陆
        if (ModuleManager.instance.currentModule.GetType() == typeof(DotaModule) ||
            ModuleManager.instance.ExistAdditionalModule(typeof(DotaModule)))
        {
            // The Dota UI is cleared before its module is removed below.
            Facade.Instance.SendNotification(DotaNotes.DOTA_CLEAR_UI);
        }

        ModuleManager.instance.RemoveAllAdditionalModules();

        Panel[] panels = Scene.Instance.uiLayer2D.GetComponentsInChildren<Panel>();
        // Active panels under the 2D UI layer are logged by name and returned to the pool, from
        // the last found to the first.
        for (int i = panels.Length - 1; i >= 0; --i)
        {
            UnityEngine.Debug.Log(panels[i].gameObject.name);
            Pool.Recycle(panels[i].gameObject);
        }
		// The socket is closed, and then the offline sender's queued and unanswered packages and
		// both watchers are cleared.
		SocketManager.instance.Close();
        ((SimpleSender)ProtocolManager.instance.offlineSender).Clear();

		SocketWacher.instance.Clear();
		SenderWatcher.instance.Clear();

		AccountManager.instance.Clear();
        BookManager.instance.Clear();
        ChatManager.instance.Clear();
        EnchantingManager.instance.Clear();
        GuildManager.instance.Clear();
        HeroManager.instance.Clear();
        HornManager.instance.Clear();
        InnerNoticesManager.instance.Clear();
        ItemManager.instance.Clear();
        LotteryGoodsManager.Instance.Clear();
        MailManager.instance.Clear();
        MysteryShopTimeManager.Instance.Clear();
        NewActivityManager.instance.Clear();
        PlayerManager.instance.Clear();
        PlayerPhysicalStrengthManager.Instance.Clear();
        PVPManager.instance.Clear();
        QTEManager.Instance.Clear();
        ShopGoodsManager.instance.Clear();
        SkillTimeManager.instance.Clear();

		TaskManager.instance.Clear();
        TreasureManager.Instance.Clear();
        TPLManager.instance.Clear();
        GetDataOnce.Reset();

		CameraControl.instance.Change(CameraData.Type.STATIC);
		ModuleManager.instance.GotoModule(typeof(LoginModule));
		Engine.Instance.gameStartPanel = SplashPanelHelper.GetUI("GUI_GameStartPanel");
		// The proxy is looked up after the module switch, and the null check skips the platform
		// login when it is not registered.
		LoginProxy loginPro = Facade.Instance.RetrieveProxy(LoginProxy.NAME) as LoginProxy;
		if(loginPro != null)
		{
			loginPro.PlatformLogin();
		}
	}
    public bool CheckPlatformIsGuest()
    {
        // True only when the configured platform is the guest one.
        return GameConfig.PLATFORM == Platform.GUEST;
    }
}
