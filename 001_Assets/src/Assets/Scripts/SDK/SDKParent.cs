using UnityEngine;
using System;
using System.Text;
using Basic.Managers;




public class SDKParent : MonoBehaviour {

    public const string MSG_LOGIN_SUCCESS = "loginSuccess";
    public const string MSG_LOGIN_FAIL = "loginFail";
    public const string MSG_PAY_SUCCESS = "paySuccess";
    public const string MSG_PAY_FAIL = "payFail";
    public const string MSG_BIND_SUCCESS = "bindSuccess";


    public const string MSG_GET_DEVEICES_INFO_FINISH = "MSG_GET_DEVEICES_INFO_FINISH";


    /// <summary>
    /// 特殊安卓库绑定账号回调
    /// </summary>
    private System.Action _AndroidBindCallBack;

    private string BindFacebookID;


    private string _devicesInfo = string.Empty;
    private string _socialUserName = string.Empty;
    public string socialUserName {
        get {
            return _socialUserName;
        }
        set {
            _socialUserName = value;
        }
    }

    protected virtual bool _useJPush{ 
        get { 
            return false;
        }
    }

    protected virtual bool _useChartboost{ 
        get { 
            return false;
        }
    }

    protected virtual bool _useFacebookHelp
    {
        get
        {
            return false;
        }
    }

    public virtual bool useJPush { 
        get { 
            return _useJPush;
        }
    }

    public virtual bool useChartboost {
        get {
            return _useChartboost;
        }
    }

    protected virtual bool useFacebookHelp
    {
        get
        {
            return _useFacebookHelp;
        }
    }
	
    protected virtual void Awake()
    {
        if (_useJPush)
        {
            gameObject.AddComponent<JPush.JPushBinding>();
        }

        if (_useChartboost)
        {
            gameObject.AddComponent<ChartboostSDK.Chartboost>();
            _AddChartBoostListener();
        }

        if (_useFacebookHelp)
        {
            gameObject.AddComponent<FaceBookAndriodHelper>();
        }

        DontDestroyOnLoad(this);
    }

    protected virtual void Start()
    {
        if (_useJPush)
        {   
            JPush.JPushBinding.initJPush(gameObject.name, "OnMessage");
        }
        _InitPlatform();
        StartGetDevicesInfo();
    }

    public virtual void Init(string callBackObjectName)
    {
		
    }

    public virtual void StartGetDevicesInfo()
    {
       
    }



    public SDKHelper.UserData GetUserInfo()
    {
        var info = string.Empty;
         
        info = _GetUserInfo();
		
        if (!string.IsNullOrEmpty(info))
        {
            SDKHelper.UserData userData = new SDKHelper.UserData();
            string[] fields = info.Split('&');
            foreach (string field in fields)
            {
                string[] fieldVal = field.Split('=');
                switch (fieldVal[0])
                {
                    case "userName":
                        userData.name = fieldVal[1];
                        break;
                    case "password":
                        userData.password = fieldVal[1];
                        break;
                    case "type":
                        userData.type = fieldVal[1];
                        break;
                    case "id":
                        userData.id = fieldVal[1];
                        break;
                    case "token":
                        userData.token = fieldVal[1];
                        break;
                    case "channelId":
                        userData.chanelId=fieldVal[1];
                        break;
                    case "channelLabel":
                        userData.chanelLabel = _DeserializeChannelLabel(fieldVal[1]);
                        break;
                    default:
                        break;
                }
            }
            if (userData.chanelLabel==0)
            {
                userData.chanelLabel = (short)GameConfig.CHANNEL_LABEL;
            }
			
            Debug.Log("userData.id = " + userData.id);
            Debug.Log("userData.token = " + (string.IsNullOrEmpty(userData.token) ? "<empty>" : "<hidden>"));
            return userData;
        }
        return null;
    }

    public virtual SDKHelper.UserData GetWebUserInfo()
    {
        return GetUserInfo();
    }

    protected virtual short _DeserializeChannelLabel(string channelLabel)
    {
        return (short)GameConfig.CHANNEL_LABEL;
    }

    protected virtual string _GetUserInfo()
    {
        string info = "id=" + GameConfig.PLATFORMACCOUNT;
        return info;
    }

    public virtual void _InitPlatform()
    {
        Init(gameObject.name);
    }

    public virtual void ShowLoginView()
    {
        LoginPanel loginView = Pool.GetUI<LoginPanel>("GUI_LoginPanel", true);
        UIUtil.GetPanel<EnterView>().btnEnter.gameObject.SetActive(false);
        loginView.RegistOnClose(() =>
        {
            _OnMessage(MSG_LOGIN_SUCCESS);
        });
    }

    public virtual void AutoLogin(){
        SDKHelper.instance.LoginFail();
    }

    public virtual void SendUserInfoTo(string message)
    {
    }

    public virtual void AfterEnterGame()
    {
    }

    public virtual void DoExit()
    {
        Pool.GetUI<Alert>("GUI_Alert")
            .SetAlertInfo(OTManager.Get("system_settings_if_quit"), () =>
            {
                Application.Quit();
            }, null);
    }

    public virtual void LoginOut()
    {
    }

    public virtual void BeforeDestory()
    {
    }

    private string _GetUserDataStr(SDKHelper.MessageType type)
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("type=" + type.ToString());
        sb.Append("&");
        sb.Append("roleId=" + PlayerManager.me.playerId);
        sb.Append("&");
        sb.Append("roleName=" + PlayerManager.me.playerName);
        sb.Append("&");
        sb.Append("roleLevel=" + PlayerManager.me.playerLevel);
        sb.Append("&");
        sb.Append("zoneId=" + AccountManager.instance.gameServerNo);
        sb.Append("&");
        sb.Append("zoneName=" + AccountManager.instance.gameServer.serverName);
        sb.Append("&");
        sb.Append("balance=" + PlayerManager.me.playerCoin);
        sb.Append("&");
        sb.Append("vip=" + PlayerManager.me.playerVipLevel);
        sb.Append("&");
        return sb.ToString();
    }

    protected void _OnMessage(string message)
    {
        SDKHelper.instance.OnMessage(message);
    }

    public virtual void ResetPayCallBackUrl(string callbackUrl)
    {

    }

    public virtual void Buy(params string[] info)
    {
        Notify notify = Pool.GetUI<Notify>("GUI_Notify", true);
        notify.SetNotify(OTManager.Get("shop_buy_test"));
    }

    public virtual void UpdateApp(string url)
    {

    }

    public virtual void LogOutCallback()
    {

    }

    private void _AddChartBoostListener()
    {
#if !UNITY_EDITOR
        ChartboostSDK.Chartboost.didDismissInterstitial += _OnDidMisnissInterstitial;
        ChartboostSDK.Chartboost.didDisplayInterstitial += _OnDidDisplayInterstitial;
#endif
    }

    Panel _chartBoostMask;

    void _OnDidDisplayInterstitial(ChartboostSDK.CBLocation obj)
    {
        if (null == _chartBoostMask)
        {
            _chartBoostMask = Pool.GetUI<Panel>("GUI_BlankMask");
        }
    }

    void _OnDidMisnissInterstitial(ChartboostSDK.CBLocation obj)
    {
        if (null != _chartBoostMask)
        {
            Pool.Recycle(_chartBoostMask.gameObject);
            _chartBoostMask = null;
        }
    }

    #region facebook bind

    public virtual void BindAccount()
    {
    }

    #endregion
}
