/*
 * Owns the platform SDKParent, created in Awake on this persistent object. It routes every SDK
 * result through OnMessage, which picks the stored handler for login success, login failure or
 * binding and runs it. Pay results only log and clear buy_exInfo. Screens register handlers first
 * (SetLoginHandler, RegistOnBindSuccess, RegisterBindSuccess) and then start an action such as
 * AutoLogin or ShowBindFBView. The result arrives either at once, for the plain SDKParent and
 * Facebook, or later from the device. Most other calls forward straight to the SDKParent.
 */
using System;
using UnityEngine;
using Basic.Managers;

// The game's door to the platform SDK: owns the SDKParent that SDKFactory picks for GameConfig.PLATFORM (on the same
// object, so the device answers "OnMessage" here), keeps the login/bind handlers and forwards the game's calls.
public class SDKHelper : MonoBehaviour
{
    public enum MessageType
    {
        createRole,
        enterServer,
        levelUp,
    }

    public class UserData
    {
        public string id;
        public string name;
        public string password;
        public string type;
        public string token;
        public string chanelId;
        public short chanelLabel;
    }

    private static SDKHelper _instance;
    public static SDKHelper instance
    {
        get
        {
            if (_instance == null)
            {
                // AddComponent runs Awake before returning, and Awake sets _instance, so the
                // getter returns the new component.
                new GameObject("SDKHelper").AddComponent<SDKHelper>();
            }
            return _instance;
        }
    }

    private SDKParent _sdkParent;
    private Action _onLoginSuccess;
    private Action _onLoginFail;
    private Action _onBindSuccess;
    private Action _onPlatformBindSuccess;
    private string _devicesInfo = string.Empty;

    public string buy_exInfo;

    public SDKParent sdkParent
    {
        get { return _sdkParent; }
    }

    public string socialUserName
    {
        get { return _sdkParent.socialUserName; }
        set { _sdkParent.socialUserName = value; }
    }

    void Awake()
    {
        // A second SDKHelper destroys only itself as a component, so the first instance and its
        // SDKParent stay in use.
        if (_instance != null && _instance != this)
        {
            Destroy(this);
            return;
        }
        _instance = this;
        DontDestroyOnLoad(gameObject);
        // The SDKParent is added to this same object, which is kept across scene loads.
        _sdkParent = SDKFactory.CreateSDKHelp(GameConfig.PLATFORM, gameObject);
    }

    // own-account platforms (no vendor SDK: the plain SDKParent) sign in with the account the settings name;
    // without one, SDKParent.AutoLogin fails and the login view asks for it
    public void AutoLogin()
    {
        // The type check is exact, so the Android and iOS subclasses always go to their own
        // AutoLogin.
        if (_sdkParent.GetType() == typeof(SDKParent) && !string.IsNullOrEmpty(GameConfig.PLATFORMACCOUNT))
        {
            Debug.Log("[sign-in] " + GameConfig.PLATFORM + " account " + GameConfig.PLATFORMACCOUNT);
            OnMessage(SDKParent.MSG_LOGIN_SUCCESS);
            return;
        }
        _sdkParent.AutoLogin();
    }

    public void SetLoginHandler(Action onSuccess, Action onFail)
    {
        // Each call replaces both handlers, so only the latest screen's pair runs.
        _onLoginSuccess = onSuccess;
        _onLoginFail = onFail;
    }

    public void LoginFail()
    {
        OnMessage(SDKParent.MSG_LOGIN_FAIL);
    }

    public void ShowLoginView()
    {
        _sdkParent.ShowLoginView();
    }

    public void ShowFBLoginView()
    {
        FaceBookHelper.instance.FaceBookLogin();
    }

    public void ShowBindFBView()
    {
        if (FaceBookHelper.instance.IsFaceBookLoginSuccess())
        {
            // When already logged in, binding succeeds at once. Otherwise FaceBookLogin reports a
            // login result, not a bind result.
            OnMessage(SDKParent.MSG_BIND_SUCCESS);
        }
        else
        {
            FaceBookHelper.instance.FaceBookLogin();
        }
    }

    public void RegistOnBindSuccess(Action onBindSuccess)
    {
        // This handler runs once: OnMessage clears it on a bind success. The RegisterBindSuccess
        // handler stays until it is replaced.
        _onBindSuccess = onBindSuccess;
    }

    public void RegisterBindSuccess(Action onBindSuccess)
    {
        _onPlatformBindSuccess = onBindSuccess;
    }

    // the platform's own account (Google Play); the plain SDKParent has none to sign in to: it answers as Facebook does
    public void BindAccount()
    {
        if (_sdkParent.GetType() == typeof(SDKParent))
        {
            Debug.Log("[googleplay] bind_account: not logged in");
            Hint.Show(OTManager.Get("hint_not_logged_in", "Google Play"));
            return;
        }
        _sdkParent.BindAccount();
    }

    public SDKHelper.UserData GetUserInfo()
    {
        return _sdkParent.GetWebUserInfo();
    }

    public void SetDevicesInfo(string info)
    {
        // Null is stored as empty, so a later device-info message leaves
        // AccountManager.devicesInfo as it was.
        _devicesInfo = info ?? string.Empty;
    }

    public void SendUserInfoToLJ(MessageType type)
    {
        // Between this method and SendUserInfoToUc, exactly one sends for any platform, as both
        // test _IsUC in opposite ways.
        if (!_IsUC())
        {
            _sdkParent.SendUserInfoTo(type.ToString());
        }
    }

    public void SendUserInfoToUc(MessageType type)
    {
        if (_IsUC())
        {
            _sdkParent.SendUserInfoTo(type.ToString());
        }
    }

    private bool _IsUC()
    {
        return GameConfig.PLATFORM == SDKPlatform.LIANYUN_ANDORIDHM || GameConfig.PLATFORM == SDKPlatform.LIANYUN_ANDORIDQH;
    }

    public void AfterEnterGame()
    {
        _sdkParent.AfterEnterGame();
    }

    public void Buy(params string[] info)
    {
        // The order shown is info[1], or empty when fewer than two values are given.
        Debug.Log("[billing] " + GameConfig.PLATFORM + " order " + (info.Length > 1 ? info[1] : string.Empty));
        _sdkParent.Buy(info);
    }

    public void ResetPayCallBackUrl(string callbackUrl)
    {
        _sdkParent.ResetPayCallBackUrl(callbackUrl);
    }

    public void UpdateApp(string url)
    {
        _sdkParent.UpdateApp(url);
    }

    // messages of the platform SDK (also sent by the device to this object's "OnMessage")
    public void OnMessage(string message)
    {
        Debug.Log("SDKHelper.OnMessage " + message);
        Action handler = null;
        switch (message)
        {
            case SDKParent.MSG_LOGIN_SUCCESS:
                handler = _onLoginSuccess;
                break;
            case SDKParent.MSG_LOGIN_FAIL:
                handler = _onLoginFail;
                break;
            case SDKParent.MSG_PAY_SUCCESS:
                // Pay results run no handler; they only log and forget the pending buy_exInfo.
                Debug.Log("[billing] paid " + buy_exInfo + ": the server delivers");
                buy_exInfo = null;
                break;
            case SDKParent.MSG_PAY_FAIL:
                Debug.Log("[billing] unpaid " + buy_exInfo);
                buy_exInfo = null;
                break;
            case SDKParent.MSG_BIND_SUCCESS:
                // The persistent handler runs before the one-shot handler. The one-shot handler is
                // cleared before it is called, so if it registers a new handler, that new one is
                // kept.
                if (_onPlatformBindSuccess != null)
                {
                    _onPlatformBindSuccess();
                }
                handler = _onBindSuccess;
                _onBindSuccess = null;
                break;
            case SDKParent.MSG_GET_DEVEICES_INFO_FINISH:
                if (!string.IsNullOrEmpty(_devicesInfo))
                {
                    AccountManager.instance.devicesInfo = _devicesInfo;
                }
                break;
        }
        // Handlers run after the switch. A message with no case, or with no handler set, does
        // nothing.
        if (handler != null)
        {
            handler();
        }
    }
}
