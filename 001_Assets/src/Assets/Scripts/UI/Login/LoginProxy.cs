/*
 * Runs the login sequence. An SDK login connects to the center server at GameConfig.IP and PORT,
 * which is asked for the server list; the reply picks a game server and stores the account data in
 * AccountManager. PlatformLogin then checks that server's status, connects to it and, once
 * connected, sends PlatformLoginUp. The reply either enters the game with the first role or
 * creates a role first. Both connections end in _OnSocketConnected, and _isCenterServerConnected
 * chooses which step follows. OnRegister adds the reply listeners and OnRemove removes them.
 */
using System;
using System.Collections.Generic;
using NetProtocol;
using Basic.Net;
using Basic.Net.Protocol;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using Basic.Managers;
using UnityEngine;

public class LoginProxy : Proxy {
    /// <summary>
    /// Minimum gap between server-list refreshes in ReflushServerList, in the units
    /// TimeManager.GetTimeInterval returns.
    /// </summary>
    private const int UPDATE_SERVER_LIST_INTERVAL = 5;

    public static new string NAME = "LoginProxy";
    /// <summary>
    /// PlayerPrefs key and stored value that mark the first activation on this device.
    /// </summary>
    private string _firstActive = "firstActive";
    private int _isActive = 1;
    private string _registerCompelete = "registerCompelete";
    public Dictionary<SDKPlatform, string> LastLoginPlayer;

    public bool isLogining;

    /// <summary>
    /// Set by a successful server-list reply. ChangePlatformAccout and ReflushServerList clear it,
    /// so the next connection fetches a fresh list.
    /// </summary>
    private bool _isCenterServerConnected;
	public bool isCenterServerConnected
	{
		get
		{
			return _isCenterServerConnected;
		}
	}

    /// <summary>
    /// Until this is set by an SDK login success, PlatformLogin starts an SDK login instead of
    /// entering.
    /// </summary>
    private bool _isPlatformLogined;

    private int _lastUpdateServerListTime;

    private ServerList[] _serverLists;
    public ServerList[] serverLists
    {
        get
        {
            return _serverLists;
        }
    }

    public LoginProxy()
        : base(NAME)
    {
    }

    /// <summary>
    /// Each listener here must have a matching RemoveListener in OnRemove with the same id and
    /// handler.
    /// </summary>
    public override void OnRegister()
    {
        ProtocolManager.AddListener<PtAction<PlayerBaseData[]>>((int)UpId.PlatformLogin, _OnPlatformLoginComplete);
        ProtocolManager.AddListener<PtAction<CreatRoleResult>>((int)UpId.CreatRole, _OnCreateRoleComplete);
        ProtocolManager.AddListener<PtAction<EnterGameDown>>((int)UpId.EnterGame, _OnEnterGameComplete);
        ProtocolManager.AddListener<PtAction<Get_server_listDown>>(65000, _OnGetServerListComplete);

        InitActive();
    }

    private void InitActive()
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so the activation event fires on first
        // run only and 1 is stored.
        if (PlayerPrefs.GetInt(_firstActive) != 1)
        {
            FaceBookAppEvent.Instance.CallAppEventActivatedApp();
            PlayerPrefs.SetInt(_firstActive, _isActive);
        }

    }

    public override void OnRemove()
    {
        ProtocolManager.RemoveListener<PtAction<PlayerBaseData[]>>((int)UpId.PlatformLogin, _OnPlatformLoginComplete);
        ProtocolManager.RemoveListener<PtAction<CreatRoleResult>>((int)UpId.CreatRole, _OnCreateRoleComplete);
        ProtocolManager.RemoveListener<PtAction<EnterGameDown>>((int)UpId.EnterGame, _OnEnterGameComplete);
        ProtocolManager.RemoveListener<PtAction<Get_server_listDown>>(65000, _OnGetServerListComplete);
    }

    /// <summary>
    /// On success it ends the enter-game step, moves the progress panel to the Connect phase and
    /// copies the server's time settings into TimeManager. Non-zero codes do nothing here.
    /// </summary>
    private void _OnEnterGameComplete(int errCode, EnterGameDown down = null)
    {
        if (errCode == 0)
        {
            Log.Debug("_OnEnterGameComplete");
            PlayerManager.instance.EndEnterGame();
            LoginPrepareProgressPanel.UpdateProgress(LoginPrepareProgressPanel.Phase.Connect);
            TimeManager.instance.CurTimeZone = down.curTimeZone;
            TimeManager.instance.SetSystemTime(down.curTime);
            TimeManager.instance.OpenServerTime = down.openServerTime;
            TimeManager.instance.limitedTimeHeroEndTime = down.limitedTimeHeroEndTime;
        }
    }

	private void _LoginPlatform()
	{
        Log.Debug("_LoginPlatform");
        // Handlers are set before AutoLogin so the SDK result reaches _msgLoginSuccess or
        // _msgLoginFail.
        SDKHelper.instance.SetLoginHandler(_msgLoginSuccess, _msgLoginFail);
        
        HttpHelper.HttpRequest(4001, "log_player_action");
        SDKHelper.instance.AutoLogin();
	}

	void _msgLoginSuccess()
	{
        Log.Debug("--------------- _msgLoginSuccess");
		// Clears the SDK handlers so later SDK callbacks don't run this connection sequence again.
		SDKHelper.instance.SetLoginHandler(null, null);
        Debug.Log("--1-------1------ _msgLoginSuccess");
        LoginForeignPanel panel = UIUtil.GetPanel<LoginForeignPanel>();
        if (panel != null)
        {
            Pool.Recycle(panel.gameObject);
            UIUtil.GetPanel<EnterView>().btnEnter.gameObject.SetActive(true);
            UIUtil.GetPanel<EnterView>().GoLogo.SetActive(false);
        }
        Debug.Log("--1-------2------ _msgLoginSuccess");
        WebLoginPanel Panel = UIUtil.GetPanel<WebLoginPanel>();
        if (Panel != null)
        {
            Pool.Recycle(Panel.gameObject);
        }
        Debug.Log("--1-------3------ _msgLoginSuccess");
		// From here PlatformLogin goes past the SDK step.
		_isPlatformLogined = true;
        Debug.Log("--1-------4------ _msgLoginSuccess");

		LoadingPanel.ShowLoading(OTManager.Get("hint_loading"), true);


		// Subscribes before Connect so the connected event is not missed; _OnSocketConnected
		// unsubscribes itself. _isCenterServerConnected is false on first login, so that handler
		// will request the server list.
		SocketWacher.instance.socketConnected += _OnSocketConnected;
        SocketWacher.instance.Connect(GameConfig.IP, GameConfig.PORT);
        Debug.Log("--1-------5------ _msgLoginSuccess");
        LoadPanel loadPanel = Scene.Instance.uiLayer2D.GetComponentInChildren<LoadPanel>();
        if (loadPanel != null)
        {
            loadPanel.SetDepth(50);
        }
        Debug.Log("--1------6------- _msgLoginSuccess");
	}

	void _msgLoginFail()
	{
		Log.Debug("--------------- log fail");
		// Keeps only a success handler and reopens the SDK login view.
		SDKHelper.instance.SetLoginHandler(_msgLoginSuccess, null);
		SDKHelper.instance.ShowLoginView();
	}

    private void _OnGetServerListComplete(int errCode, Get_server_listDown down = null)
    {
        // Hides the loading hint that _msgLoginSuccess showed.
        LoadingPanel.HideLoading();

        if (errCode == 0)
        {
            _isCenterServerConnected = true;

            AccountManager.instance.mainUserId = down.userId;

            //检查是否是游客，如果是游客，创建入口使用设备ID
            if (LoginHelper.instance.CheckPlatformIsGuest())
            {
                GamePrefs.SetString("UDID_KEY", down.userId);
            }

            Log.Debug("the down id------------------->" + down.userId);
            AccountManager.instance.mainPlatformId = down.platformId;
            Log.Debug("the platform id ----------------->" + down.platformId);
            AccountManager.instance.gameTick = down.gameTick;
            AccountManager.instance.serverTimeSinceLogin = down.serverTime;
            AccountManager.instance.bindAccountInfo = down.bindAccountInfo;

            PlayerPrefs.SetString(GameConfig.PLATFORM.ToString(), down.userId);

            _serverLists = down.serverList;

            // Server choice: with no hadLoginServerList, the stored gameServerNo is matched, or
            // the first server taken when it is 0. A non-empty hadLoginServerList matches its
            // first entry. Example: gameServerNo 7 with no server 7 listed leaves gameServer as it
            // was, and if that is null the first server is used below.
            if (down.hadLoginServerList == null)
            {
                if (AccountManager.instance.gameServerNo != 0)
                {
                    foreach (var item in _serverLists)
                    {
                        if (item.serverNo == AccountManager.instance.gameServerNo)
                        {
                            AccountManager.instance.gameServer = item;
                            break;
                        }
                    }
                }
                else
                {
                    AccountManager.instance.gameServer = _serverLists[0];
                }
            }
            else
            {
                if (down.hadLoginServerList.Length > 0)
                {
                    foreach (var item in _serverLists)
                    {
                        if (item.serverNo == down.hadLoginServerList[0])
                        {
                            AccountManager.instance.gameServer = item;
                            break;
                        }
                    }
                }
            }

            if (AccountManager.instance.gameServer == null)
            {
                AccountManager.instance.gameServer = _serverLists[0];
            }

            // Sent after gameServer is settled so the server label can refresh.
            SendNotification("UPDATE_SERVER");
            if (string.IsNullOrEmpty(down.notice) == false)
            {
                // The NoticePanel opened here blocks EnterView's enter button until it closes.
                var noticePanel = Pool.GetUI<NoticePanel>("GUI_NoticePanel");
                noticePanel.UpdateNoticePanel(down.notice);
                SendNotification("HIDE_LOGIN_LOGO");
            }
        }
        else
        {
            // Error path: an alert with the localized text keyed by the error code, whose OK quits
            // the application.
            GameObject go = Pool.GetUI("GUI_Alert_BtnOK");
            Alert alt = go.GetComponent<Alert>();
            alt.content = OTManager.Get(errCode.ToString());
            alt.RegisterOnOK(delegate
            {
                Application.Quit();
            });
        }
    }

    private void _OnSocketConnected()
    {
		// Unsubscribes first, so the handler runs once for each Connect that subscribed it.
		SocketWacher.instance.socketConnected -= _OnSocketConnected;

        // True means the list is already held, so this connection is to the game server chosen in
        // PlatformLogin; false means it is the center server and the list is requested.
        if(_isCenterServerConnected)
        {
            SendNotification("PAIR_TO_FIT_LOGIN_PREPARE_PROGRESS_PANEL");
            LoginPrepareProgressPanel.Show();
			
            // Every field comes from the server-list reply stored in _OnGetServerListComplete.
            PlatformLoginUp down = new PlatformLoginUp();
			down.sn = AccountManager.instance.gameServer.serverNo;
			down.gameId = AccountManager.instance.mainPlatformId;
			down.time = AccountManager.instance.serverTimeSinceLogin;
			down.platformAccount = AccountManager.instance.mainUserId;
			down.ticket = AccountManager.instance.gameTick;
            down.loginWay = GameConfig.LOGINWAY;
			ProtocolManager.instance.SendMessage((int)UpId.PlatformLogin, down);
        }
        else
        {
			Debug.Log("LoginProxy connect to center server");
			_GetServerList();
        }
    }

	void _GetServerList()
	{
        Debug.Log("----------------------------------------------------------------------- _GetServetList");
		Get_server_listUp down = new Get_server_listUp();
		down.platform = GameConfig.PLATFORM.ToString();
        Debug.Log("------------------------------------GameConfig Platform : " + down.platform);
        down.accId = GameConfig.PLATFORM_GAMEID;
		// Guest platforms send the device UDID as the account name; others send the configured
		// platform account.
		down.accName = LoginHelper.instance.CheckPlatformIsGuest() ? AccountManager.instance.UDID : GameConfig.PLATFORMACCOUNT;
        // A random value in [0, int.MaxValue) that also goes into the hashed key below.
        down.curTime = UnityEngine.Random.Range(0, int.MaxValue);
		// md5Tick hashes accId, accName, curTime and a fixed suffix joined in that order, so any
		// change to these fields or that order changes the hash.
		string key = down.accId + down.accName + down.curTime.ToString() + "SERVER_LIST_KEY_PLACEHOLDER";
		down.md5Tick = MD5Util.Encrypt(key, true);
        down.token = string.IsNullOrEmpty(GameConfig.TOKEN) ? string.Empty : GameConfig.TOKEN;
        down.versionType = GameConfig.VERSION_TYPE;

        Debug.Log("------------------------------------GameConfig platform game id: " + GameConfig.PLATFORM_GAMEID);
		Debug.Log("------------------------------------GameConfig platform game id: " + down.accId);
		Debug.Log("------------------------------------accName : " + down.accName);
		Debug.Log("------------------------------------curTime : " + down.curTime);
		Debug.Log("------------------------------------token : " + (string.IsNullOrEmpty(down.token) ? string.Empty : "***"));
		Debug.Log("------------------------------------ChannelID: " + down.channelId);

		down.clientVersion = GameConfig.VERSION;
		down.channelId = string.IsNullOrEmpty(GameConfig.CHANELID) ? string.Empty : GameConfig.CHANELID;
        down.loginWay = GameConfig.LOGINWAY;
        down.channelLabel = (short)GameConfig.CHANNEL_LABEL;
        ProtocolManager.Send(65000, down);
	}

	public void ChangePlatformAccout()
	{		
		// Clearing the flag makes the connection after the next SDK login fetch the new account's
		// server list.
		_isCenterServerConnected = false;

			if(!_isCenterServerConnected)
			{
				SDKHelper.instance.SetLoginHandler(_msgLoginSuccess, null);
			}
			SDKHelper.instance.ShowLoginView();
	}

	/// <summary>
	/// Three stages: SDK login, a guard when the center server has not answered, and entry to the
	/// chosen server. Status 0 or 4 shows the maintenance hint and 1 the waiting hint; both start a
	/// throttled list refresh. Any other status sends the enter-server message on the open socket,
	/// closes that socket and connects to the chosen server's DNS-resolved address.
	/// </summary>
	public void PlatformLogin()
    {
		if(!_isPlatformLogined)
		{
			_LoginPlatform();
		}
        else if (!_isCenterServerConnected)
        {
			Log.Error("does not connect center server!");
        }
        else
        {
            var server = AccountManager.instance.gameServer;
            if (server.status == 0 || server.status == 4)
            {
                Hint.Show(OTManager.Get("hint_server_is_in_maintaining"));
                ReflushServerList();
            }
            else if (server.status == 1)
            {
                Hint.Show(OTManager.Get("hint_server_is_in_waiting"));
                ReflushServerList();
            }
            else
            {
                ProtocolManager.instance.SendMessage((int) UpId.GetEnterServerList, new Send_enter_server_listUp(){
                    platformId = AccountManager.instance.mainPlatformId,
                    userId = AccountManager.instance.mainUserId,
                    serverNo = AccountManager.instance.gameServer.serverNo
                });

                if (SocketManager.instance.socket.Connected)
                {
                    SocketManager.instance.socket.Close(true);
                }

                SocketWacher.instance.socketConnected += _OnSocketConnected;
                SocketWacher.instance.Connect (NetUtil.GetIPByDns(AccountManager.instance.gameServer.serverIp), AccountManager.instance.gameServer.serverPort);
            }
        }
    }

    public void ReflushServerList()
    {
        // Throttle example: last refresh at 100 and now 104 gives 4, which is not over 5, so
        // nothing happens; at 106 the refresh runs.
        if (TimeManager.instance.GetTimeInterval() - _lastUpdateServerListTime > UPDATE_SERVER_LIST_INTERVAL)
        {
            _lastUpdateServerListTime = (int)TimeManager.instance.GetTimeInterval();
            // Clearing the flag sends the next connection down the list-request branch of
            // _OnSocketConnected.
            _isCenterServerConnected = false;
            SocketWacher.instance.socketConnected += _OnSocketConnected;
            SocketWacher.instance.Connect(GameConfig.IP, GameConfig.PORT);
        }
    }

    private void _OnPlatformLoginComplete(int errCode, PlayerBaseData[] data = null)
    {
        // Cleared before the code check, so a failed login also lets EnterView try again.
        isLogining = false;
        if (errCode == 0)
        {
            // Only the first returned role is used; a null or empty array means the account has
            // none yet, so one is created.
            if (data != null && data.Length > 0)
            {
                GameAnalytics.OnLogin(data[0]);
                _EnterGame(data[0].id);
            }
            else
            {
                _CreateRole();
            }
        }
        else
        {
            Log.Error("LoginProxy::_OnLoginComplete errCode:" + errCode);
        }
    }

    private void _CreateRole()
    {
        // The reply arrives in _OnCreateRoleComplete, which enters with the new role's id.
        ProtocolManager.instance.SendMessage((int)UpId.CreatRole, new CreatRole()
        {
            sn = AccountManager.instance.gameServer.serverNo
        });
    }

    private void _OnCreateRoleComplete(int errCode, CreatRoleResult down = null)
    {
        // On success it marks the player as newly registered, reports the registration and enters
        // the game; non-zero codes do nothing here.
        if (errCode == 0)
        {
            PlayerManager.instance.isRegister = true;

            FaceBookAppEvent.Instance.CallAppEventCompletedRegistration();

            GameAnalytics.OnRegister(down.id);
            SDKHelper.instance.SendUserInfoToLJ(SDKHelper.MessageType.createRole);


            _EnterGame(down.id);
        }
    }

    /// <summary>
    /// BeginEnterGame pairs with EndEnterGame in _OnEnterGameComplete. A null bindAccountInfo is
    /// sent as an empty array. The JPush alias is set only when the SDK parent enables JPush.
    /// </summary>
    private void _EnterGame(long playerId)
    {
        if(SDKHelper.instance.sdkParent.useJPush)
        {
            JPush.JPushBinding.setAlias(playerId.ToString());
        }
        PlayerManager.instance.BeginEnterGame(playerId);
        ProtocolManager.instance.SendMessage((int)UpId.EnterGame, new EnterGameEntity()
        {
            sn = AccountManager.instance.gameServer.serverNo,
            playerId = playerId,
            bindAccountInfo = AccountManager.instance.bindAccountInfo == null ? new BindAccountInfo[0] : AccountManager.instance.bindAccountInfo,
            UserName = SDKHelper.instance.socialUserName,
            FromDevice = AccountManager.instance.devicesInfo,
	    });
    }
}
