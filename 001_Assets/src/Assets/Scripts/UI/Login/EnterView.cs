/*
 * Runs the login screen panel: it sets which entry buttons show for the current SDK platform,
 * shows the version text and the selected server, and forwards button clicks to the LoginProxy
 * fetched from the PureMVC facade. The enter button starts LoginProxy.PlatformLogin, but not while
 * a NoticePanel is open or a login is already running. The select button asks for the server
 * selection panel once the proxy holds server lists. UpdateServer mirrors AccountManager's chosen
 * game server. Every click handler that _Init adds, _Dispose removes.
 */
using Basic.Net;
using Basic.Net.Protocol;
using Basic.Managers;
using UnityEngine;
using NetProtocol;
using GFrame;
using PureMVC.Patterns;

public class EnterView : Panel
{
	private Layout_EnterView _mLayout;
	private GameObject _loginAnimation;
	private float _minEnterCD = 5f;
	private float _lastClickBtnEnterTime = 0f;

	/// <summary>
	/// Fetches the layout component on first access and caches it, so every button and label
	/// property below shares one lookup.
	/// </summary>
	private Layout_EnterView _layout
	{
		get
		{
			if(_mLayout == null)
				_mLayout = GetComponent<Layout_EnterView>();

			return _mLayout;
		}
	}

	public UIButton btnEnter
	{
		get
		{
			return _layout.btnEnter;
		}
	}

	public UIButton btnChangeAccount
	{
		get
		{
			return _layout.btnChangeAccount;
		}
	}

	public UIButton btnSetting
	{
		get{
			return _layout.btnSetting;
		}
	}

    public UILabel num
    {
        get
        {
            return _layout.num;
        }
    }

	public UILabel server
	{
		get
		{
			return _layout.server;
		}
	}

	public UIButton select
	{
		get
		{
			return _layout.select;
		}
	}

    public GameObject GoLogo
    {
        get
        {
            return _layout.GoLogo;
        }
    }
    

	/// <summary>
	/// The FaceBook case changes nothing, so those controls keep their prefab state. FaceBook5001
	/// and FaceBook5002 hide the enter button and logo; LoginProxy shows the enter button again
	/// after an SDK login that closed a LoginForeignPanel.
	/// </summary>
	protected override void _Init ()
	{
        switch (GameConfig.PLATFORM)
        {
            case SDKPlatform.ANDROID:
                this.btnChangeAccount.gameObject.SetActive(false);
                // btnSetting may be missing from the layout, so it is null-checked here, when its
                // listener is added and in _Dispose.
                if (this.btnSetting != null)
                {
                    this.btnSetting.gameObject.SetActive(false);
                }
                break;
            case SDKPlatform.IOS:
                btnChangeAccount.gameObject.SetActive(false);
                if (this.btnSetting != null)
                {
                    // On iOS the settings button shows only for the VINA or GLOBAL channel labels.
                    this.btnSetting.gameObject.SetActive(GameConfig.CHANNEL_LABEL == SDKChannelLabel.VINA || GameConfig.CHANNEL_LABEL == SDKChannelLabel.GLOBAL);
                }
                break;
            case SDKPlatform.WEB:
                btnChangeAccount.gameObject.SetActive(true);
                if (this.btnSetting != null)
                {
                    this.btnSetting.gameObject.SetActive(false);
                }
                break;
            case SDKPlatform.FaceBook:
                break;
            case SDKPlatform.FaceBook5001:
            case SDKPlatform.FaceBook5002:
                this.btnEnter.gameObject.SetActive(false);
                GoLogo.SetActive(false);
                break;
            default:
                this.btnEnter.gameObject.SetActive(true);
                GoLogo.SetActive(true);
                break;
        }

		Pool.GetComponent<UIEventListener>(btnEnter).onClick += _OnClickBtnEnter;
		Pool.GetComponent<UIEventListener>(select).onClick += _OnClickBtnSelect;
		Pool.GetComponent<UIEventListener>(btnChangeAccount).onClick += _OnClickBtnChangeAccount;
		if(btnSetting != null)
		{
			Pool.GetComponent<UIEventListener>(btnSetting).onClick += _OnClickSetting;
		}
        // Uses BUNDLE_VERSION when it has text and falls back to VERSION when it is null or empty,
        // after the localized prefix.
        if (string.IsNullOrEmpty(GameConfig.BUNDLE_VERSION))
        {
            this.num.text = OTManager.Get("version_no") + GameConfig.VERSION;
        }
        else
        {
            this.num.text = OTManager.Get("version_no") + GameConfig.BUNDLE_VERSION;
        }
        // Fills the server label at once in case AccountManager already holds a game server.
        UpdateServer();
	}

	/// <summary>
	/// Clears the entry controls while the login progress panel shows. LoginProxy sends
	/// PAIR_TO_FIT_LOGIN_PREPARE_PROGRESS_PANEL just before showing that panel. The select button
	/// is hidden whatever its state.
	/// </summary>
	public void PairToFitLoginPrepareProgressPanel()
	{
        if (btnEnter.gameObject.activeSelf)
        {
            btnEnter.gameObject.SetActive(false);
        }
        if (this.btnSetting != null && this.btnSetting.gameObject.activeSelf)
        {
            this.btnSetting.gameObject.SetActive(false);
        }
        if (btnChangeAccount.gameObject.activeSelf)
        {
            btnChangeAccount.gameObject.SetActive(false);
        }
        select.gameObject.SetActive(false);
	}

	void _OnClickBtnChangeAccount(GameObject go){
		LoginProxy proxy = Facade.Instance.RetrieveProxy(LoginProxy.NAME) as LoginProxy;
		proxy.ChangePlatformAccout();
	}


	void _OnCheckBoxChange()
	{
	}

	/// <summary>
	/// LoginProxy sends UPDATE_SERVER once it has settled AccountManager.gameServer. With no
	/// server, the label empties and select hides so the selection panel can't open.
	/// </summary>
	public void UpdateServer()
	{
		if(AccountManager.instance.gameServer != null)
		{
			server.text = OTManager.Get("server_number_name", AccountManager.instance.gameServer.serverNo.ToString(), AccountManager.instance.gameServer.serverName);
			select.gameObject.SetActive(true);
		}
		else
		{
			server.text = string.Empty;
			select.gameObject.SetActive(false);
		}
	}

	void _OnClickBtnSelect(GameObject go)
	{
        HttpHelper.HttpRequest(4003, "log_player_action");
		LoginProxy proxy = Facade.Instance.RetrieveProxy(LoginProxy.NAME) as LoginProxy;
		// serverLists stays null until the center server's list reply arrives, so earlier clicks
		// only log the action. Select hides while the selection panel is open.
		if(proxy.serverLists != null)
		{
			select.gameObject.SetActive(false);
			Facade.Instance.SendNotification("SHOW_SELECT_PANEL");
		}
	}

	void _OnClickBtnEnter(GameObject go){
        // LoginProxy opens a NoticePanel when the server-list reply carries a notice; entry is
        // blocked while it exists.
        if(Panel.allPanels.Exists(it => it is NoticePanel))
        {
            return;
        }
        HttpHelper.HttpRequest(4004, "log_player_action");

        LoginProxy proxy = Facade.Instance.RetrieveProxy(LoginProxy.NAME) as LoginProxy;
		// Stops a second PlatformLogin while the proxy's isLogining flag is set; the proxy clears
		// it when the platform-login reply arrives.
		if(!proxy.isLogining)
		{
			proxy.PlatformLogin();
		}
	}

	void _OnClickSetting(GameObject go)
	{
		if(GameConfig.LOGINWAY == 5)
		{
		}
	}

	protected override void _Dispose()
	{
		Pool.GetComponent<UIEventListener>(btnEnter).onClick -= _OnClickBtnEnter;
		Pool.GetComponent<UIEventListener>(btnChangeAccount).onClick -= _OnClickBtnChangeAccount;
		Pool.GetComponent<UIEventListener>(select).onClick -= _OnClickBtnSelect;
		if(btnSetting != null)
		{
			Pool.GetComponent<UIEventListener>(btnSetting).onClick -= _OnClickSetting;
		}
	}
}
