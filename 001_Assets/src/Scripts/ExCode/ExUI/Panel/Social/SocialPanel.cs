using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Basic.Managers;
using Basic;
using System.IO;
using System.Net;

using NetProtocol;

public class SocialPanel : Panel
{
    Layout_SocialPanel _mLayout;

    UILabel _txtSocialInfo;

    GameObject _inviteRewardPanel;
    UIButton _btnInviteReward;
    UISprite _imgInviteRewardButtonBg;

    UILabel _txtInvitedFriendsCount;

    const string unBind = "unbind_account";
    const string bind = "bind_account";

    WebRequest _wReq;
    WebResponse _wResp;
    StreamReader _sr;

    const byte BINDSUCCESS = 1;
    const byte UNBINDSUCCESS = 0;

    bool _isOnClickFaceBookBind = false;


    Layout_SocialPanel _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_SocialPanel>();
            }
            return _mLayout;
        }
    }

    // 上层对象  SocialPanel
    public UIButton btnFriends { get { return _layout.btnFriends; } }
    public UIButton btnInvite { get { return _layout.btnInvite; } }
    public UIButton btnFacebookBind { get { return _layout.btnFacebookBind; } }
    public UIButton btnClose { get { return _layout.btnClose; } }
    public UISprite imgFriends { get { return _layout.imgFriends; } }
    public UISprite imgInvite { get { return _layout.imgInvite; } }
    public GameObject friendsPanel { get { return _layout.friendsPanel; } }
    public GameObject invitePanel { get { return _layout.invitePanel; } }
    public GameObject inviteRewardPanel { get { return _inviteRewardPanel; } }

    Color _normalColor = UIUtil.BtnWrite;
    Color _disabledColor = UIUtil.BtnGray;

    SocialProxy _proxy { get { return Facade.Instance.RetrieveProxy(SocialProxy.NAME) as SocialProxy; } }

    protected override void _Init()
    {
        if (null == _txtSocialInfo)
        {
            _txtSocialInfo = UIUtil.GetChildByName<UILabel>(gameObject, "txtSocialInfo", true);
        }
        _txtSocialInfo.text = OTManager.Get("social_friends_info");

        if(null == _btnInviteReward)
        {
            _btnInviteReward = UIUtil.GetChildByName<UIButton>(gameObject, "btnInviteReward", true);
        }

        if(null == _imgInviteRewardButtonBg)
        {
            _imgInviteRewardButtonBg = UIUtil.GetChildByName<UISprite>(gameObject, "imgInviteRewardButtonBg", true);
        }

        if(null == _inviteRewardPanel)
        {
            _inviteRewardPanel = UIUtil.GetChildByName<Transform>(gameObject, "InviteReward", true).gameObject;
        }

        if(null == _txtInvitedFriendsCount)
        {
            _txtInvitedFriendsCount = UIUtil.GetChildByName<UILabel>(gameObject, "txtInvitedCount", true);
        }

        Pool.GetComponent<UIEventListener>(btnFriends).onClick        += _OnClickBtnFriends;
        Pool.GetComponent<UIEventListener>(btnInvite).onClick         += _OnClickBtnInvite;
        Pool.GetComponent<UIEventListener>(_btnInviteReward).onClick += _OnClickBtnInviteReward;
        Pool.GetComponent<UIEventListener>(btnClose).onClick += _OnClickClose;

        // Facebook绑定
        Pool.GetComponent<UIEventListener>(btnFacebookBind).onClick += _OnClickBtnFacebookBind;

#if (UNITY_IPHONE || UNITY_ANDROID)
        btnFacebookBind.gameObject.SetActive(GameConfig.PLATFORM != GameConfig.OTPlatform.AppStore);
#else
        Log.Error("Unsupported operation!");
#endif

        Pool.GetComponent<SocialInvitePanel>(invitePanel);           // 缓存到内存中
        Pool.GetComponent<SocialFriendsPanel>(friendsPanel);
        Pool.GetComponent<SocialRewardPanel>(_inviteRewardPanel);

        // 获得 邀请好友数目
        // 每次打开面板的时候，都会获得 邀请的好友数目
        _proxy.GetInvitedFriendCount(SocialInviteFriendType.InviteFaceBook);

        _proxy.socialType = SocialType.Reward;

        Facade.Instance.SendNotification(TownNotes.PUSH_TOWNUI_STATE, TownUIBase.State.Bar_DisableMenu);
        Facade.Instance.SendNotification("HIDE_TOP_CENTER");
        
        _UpdateContent();
    }
    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(btnFriends).onClick        -= _OnClickBtnFriends;
        Pool.GetComponent<UIEventListener>(btnInvite).onClick         -= _OnClickBtnInvite;
        Pool.GetComponent<UIEventListener>(_btnInviteReward).onClick -= _OnClickBtnInviteReward;
        Pool.GetComponent<UIEventListener>(btnClose).onClick -= _OnClickClose;
        
        // Facebook绑定
        Pool.GetComponent<UIEventListener>(btnFacebookBind).onClick -= _OnClickBtnFacebookBind;

        Facade.Instance.SendNotification(TownNotes.POP_TOWNUI_STATE, TownUIBase.State.Bar_DisableMenu);
    }

    void _OnClickBtnInviteReward(GameObject go)
    {
        _proxy.socialType = SocialType.Reward;
        _UpdateContent();
    }

    void _OnClickBtnFriends(GameObject go)
    {
        _proxy.socialType = SocialType.Friend;
        _UpdateContent();
    }

    void _OnClickBtnInvite(GameObject go)
    {
        _proxy.socialType = SocialType.Invite;
        _UpdateContent();
    }

    public void OnClickInvite()
    {
        _OnClickBtnInvite(null);
    }

    void _UpdateContent()
    {
        switch (_proxy.socialType)
        {
            case SocialType.Friend:
                _txtSocialInfo.text = OTManager.Get("social_friends_info");
                friendsPanel.SetActive(true);
                invitePanel.SetActive(false);
                _inviteRewardPanel.SetActive(false);

                // 进来的时候 重置颜色
                imgFriends.color = _normalColor;
                imgInvite.color = _disabledColor;
                _imgInviteRewardButtonBg.color = _disabledColor;

                Pool.GetComponent<SocialFriendsPanel>(friendsPanel).InitColor();

                FaceBookHelper.instance.GetUnInvitableFriendsList();

                break;
            case SocialType.Invite:
                _txtSocialInfo.text = OTManager.Get("social_invite_info");
                friendsPanel.SetActive(false);
                invitePanel.SetActive(true);
                _inviteRewardPanel.SetActive(false);

                imgFriends.color = _disabledColor;
                imgInvite.color = _normalColor;
                _imgInviteRewardButtonBg.color = _disabledColor;

                FaceBookHelper.instance.GetInvitableFriendsList();
                break;
            case SocialType.Reward:
                _txtSocialInfo.text = string.Empty;
                friendsPanel.SetActive(false);
                invitePanel.SetActive(false);
                _inviteRewardPanel.SetActive(true);

                imgFriends.color = _disabledColor;
                imgInvite.color = _disabledColor;
                _imgInviteRewardButtonBg.color = _normalColor;
                break;
            default:
                break;
        }
    }

    public void UpdateInviteCount()
    {
        _txtInvitedFriendsCount.text = OTManager.Get("social_invited_friend_count", _proxy.faceBookInvitedFriendCount.ToString());
    }


    /// <summary>
    /// ----------------------- Facebook绑定
    /// </summary>
    /// <param name="message">Message.</param>
    void AndroidCallBack(string message)
    {
        _isOnClickFaceBookBind = false;

        Debug.Log("Run in bind call----->back");
        _GetFacebookBinding(message);
    }


    /// <summary>
    /// ----------------------- Facebook绑定
    /// </summary>
    /// <param name="go">Go.</param>
    void _OnClickBtnFacebookBind(GameObject go)
    {
        if (_isOnClickFaceBookBind)
        {
            return;
        }

        _isOnClickFaceBookBind = true;

        // 已经绑定
        if ((byte)GamePrefs.GetInt("fb_BINDED") == BINDSUCCESS)
        {
            SDKHelper.instance.RegistOnBindSuccess(() =>
                {
                    AndroidCallBack(unBind);
                });

            SDKHelper.instance.ShowBindFBView();
        }
            // 还没有绑定      需要先进行绑定
        else if ((byte)GamePrefs.GetInt("fb_BINDED") == UNBINDSUCCESS)
        {
            Hint.Show(OTManager.Get("YouShouldBindTheAccountFirst"));
        }
    }

    void _GetFacebookBinding(string bind)
    {
        string fullPath = GetFullPath(bind);

        Debug.Log("the fullPath is:" + fullPath);
        HttpGet(fullPath);
    }

    /// <summary>
    /// Https the get.
    /// </summary>
    /// <param name="URL">URL.</param>
    void HttpGet(string url)
    {
        _wReq = WebRequest.Create(url);
        // added for the webplayer builds
        _wReq.Proxy = new WebProxy();
        _wResp = _wReq.GetResponse();
        _sr = new StreamReader(_wResp.GetResponseStream());

        string responseText = _sr.ReadToEnd();

        Debug.Log("the errorCodeOutSide is:" + responseText);

        // 获得错误码
        if (responseText != null)
        {
            Debug.Log("the errorCodeInSide is:" + responseText);
            int codeIndex = responseText.IndexOf("6");
            if (codeIndex >= 0 && codeIndex + 7 <= responseText.Length)
            {
                responseText = responseText.Substring(codeIndex, 7);

                HintShowError(responseText);
            }
        }
    }

    /// <summary>
    /// Gets the full path.
    /// </summary>
    /// <returns>The full path.</returns>
    /// <param name="bind">getToken or bind</param>
    string GetFullPath(string bind)
    {
        DealAccountHttp http = new DealAccountHttp();

        string json = LitJson.JsonMapper.ToJson(http);

        long time = (long)(System.DateTime.UtcNow - new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc)).TotalMilliseconds;

        long second = time / 1000;
        //此处根据业务配置服务ID

        string serverId = AccountManager.instance.gameServerNo.ToString();
        long platform = GameConfig.PLATFORM_GAMEID;
        string gameKey = "GAME_KEY_PLACEHOLDER";

        string data = second + json + platform.ToString() + serverId + gameKey;

        string flag = MD5Util.Encrypt(data, true);

        string api = bind;

        string fullPath = "http://" + GameConfig.IP + ":" + GameConfig.BINDPORT + "/" + api + "?";

        //------http get
        try
        {
            fullPath = fullPath + "time=" + second.ToString() + "&flag=" + flag + "&params=" + json + "&server_id=" + serverId + "&platform=" + platform;
            Debug.Log("the url is: " + fullPath);
        }
        catch (System.Exception ex)
        {
            Debug.Log("The ex is----------->:" + ex);
        }

        return fullPath;
    }

    /// <summary>
    /// Hints the show error.
    /// </summary>
    /// <returns>The show error.</returns>
    /// <param name="errorCode">Error code.</param>
    void HintShowError(string errorCode)
    {
        switch (errorCode)
        {
            case "6600000":
                Hint.Show(OTManager.Get("6600000"));
                break;
            case "6600001":
                Hint.Show(OTManager.Get("6600001"));
                break;
            case "6600002":
                Hint.Show(OTManager.Get("6600002"));
                break;
            case "6600003":
                Hint.Show(OTManager.Get("6600003"));
                break;
            case "6600004":
                Hint.Show(OTManager.Get("6600004"));
                break;
            case "6600005":
                Hint.Show(OTManager.Get("6600005"));

                //解除绑定成功2 增加本地储存 3 界面增加
                AccountManager.instance.fbBinded = 0;
                AccountManager.instance.fbBindedUserId = string.Empty;

                ProtocolManager.Send(13108, new SendBindMsgUp() { bindMsg = 2, BindPlatform = GameConfig.FACEBOOKID, BindUserId = FB.UserId });


                Facade.Instance.SendNotification("HIDE_SOCIAL_PANEL");
                break;
            case "6600007":
                Hint.Show(OTManager.Get("6600007"));

                Facade.Instance.SendNotification("HIDE_SOCIAL_PANEL");
                break;
            default:
                break;
        }
    }


    void _OnClickClose(GameObject go)
    {
        Facade.Instance.SendNotification("HIDE_SOCIAL_PANEL");
    }

    class DealAccountHttp
    {
        public long platformId = AccountManager.instance.mainPlatformId;
        public string userId = AccountManager.instance.mainUserId;
        public long bindPlatformId = GameConfig.FACEBOOKID;
        public string bindUserId = FaceBookHelper.instance.BINDFACEBOOKID;
    }
}
