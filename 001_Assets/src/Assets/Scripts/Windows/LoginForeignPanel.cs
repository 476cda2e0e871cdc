/*
 * Lets the player choose a login platform or resume a saved account. _Init wires the buttons and
 * then shows one of two views: loginPanel with the saved account when the "LastAccount" preference
 * exists, otherwise firstLogin. Saved data is the "LastAccount" int holding an SDKPlatform value,
 * plus one string per platform, keyed by the platform's ToString(), holding its user name. Each
 * login path sets GameConfig.PLATFORM. Facebook and GooglePlay open the SDKHelper login view.
 * Guest runs the RegistOnClose callback once and returns the panel to the Pool.
 */
using System;
using UnityEngine;
using JsonFx.Json;
using PureMVC.Patterns;

public class LoginForeignPanel : Panel {

    private const string appStore = "gamecenter";

    private const string googlePlay = "googleplay";

    //facebook
    protected const string MEINFO = "/v2.2/me";
	
	#region ----- Reference -----
	private Layout_LoginForeignPanel _mLayout;
	private Action _onClose;
    private string _userId;
    private string _accessToken;
    /// <summary>
    /// Platform the main login button acts on. It is loaded from "LastAccount" in _Init or set by
    /// picking an account item, and _OnClickLoginBtn reads it.
    /// </summary>
    public SDKPlatform CurPlatform;

    /// <summary>
    /// Looks up the layout component on first use and caches it. Every public widget property below
    /// reads through this.
    /// </summary>
    private Layout_LoginForeignPanel _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_LoginForeignPanel>();
            }
            return _mLayout;
        }
    }

    public UIButton btnFacebookLogin
    {
        get
        {
            return _layout.btnFacebookLogin;
        }
    }
    public UIButton btnFastLogin
    {
        get
        {
            return _layout.btnFastLogin;
        }
    }
    
    public UIButton btnGuestLogin
    {
        get
        {
            return _layout.btnGuestLogin;
        }
    }

    public UISprite imgGameCenterIcon
    {
        get
        {
            return _layout.imgGameCenterIcon;
        }
    }

    public UISprite imgGooglePlayIcon
    {
        get
        {
            return _layout.imgGooglePlayIcon;
        }
    }

    public UILabel txtButtonName
    {
        get
        {
            return _layout.txtButtonName;
        }
    }

    public GameObject firstLogin
    {
        get
        {
            return _layout.firstLogin;
        }
    }
    public GameObject loginPanel
    {
        get
        {
            return _layout.loginPanel;
        }
    }

    public UIButton loginBtn
    {
        get
        {
            return _layout.loginBtn;
        }
    }

    public UIButton bangDingBtn
    {
        get
        {
            return _layout.bangDingBtn;
        }
    }

    public UIButton popBtn
    {
        get
        {
            return _layout.popBtn;
        }
    }

    public GameObject curAccount
    {
        get
        {
            return _layout.curAccount;
        }
    }

    public GameObject userView
    {
        get
        {
            return _layout.userView;
        }
    }

    public GameObject UserItemInfo1
    {
        get
        {
            return _layout.UserItemInfo1;
        }
    }

    public GameObject UserItemInfo2
    {
        get
        {
            return _layout.UserItemInfo2;
        }
    }

    public GameObject UserItemInfo3
    {
        get
        {
            return _layout.UserItemInfo3;
        }
    }

    public GameObject UserItemInfo4
    {
        get
        {
            return _layout.UserItemInfo4;
        }
    }

    public UIButton otherLoginBtn
    {
        get
        {
            return _layout.otherLoginBtn;
        }
    }
	#endregion

	#region ----- Method -----
	public void RegistOnClose(Action onClose)
	{
		_onClose = onClose;
	}


	/// <summary>
	/// Hides the GameCenter icon, shows the GooglePlay icon and labels the button with the
	/// googlePlay constant.
	/// </summary>
	protected override void _PreStart()
	{
        imgGameCenterIcon.gameObject.SetActive(false);
        imgGooglePlayIcon.gameObject.SetActive(true);
        txtButtonName.text = googlePlay.ToString();
	}
    private void SetInt()
    {
        Debug.Log("SetInt");
        btnFacebookLogin.enabled = true;
    }

    /// <summary>
    /// Sets game time to a scale of 0 when isGameShow is false and back to 1 when it is true.
    /// </summary>
    private void OnHideUnity(bool isGameShow)
	{
		if (!isGameShow)
		{
			Time.timeScale = 0;
		}
		else
		{
			Time.timeScale = 1;
		}
    }

    /// <summary>
    /// 账号绑定游客账号，弹出facebook登录面板
    /// </summary>
    private void _OnClickBangDingBtn(GameObject go)
    {
        GameConfig.PLATFORM = SDKPlatform.Guest;
        _OnClickLoginBtn(loginBtn.gameObject);
        Facade.Instance.SendNotification("SHOW_ACCOUNT_BIND_PANEL");
	}

    /// <summary>
    /// 点击其他登录方式按钮
    /// </summary>
    private void _OnClickOtherLoginBtn(GameObject go)
    {
        firstLogin.SetActive(true);
        loginPanel.SetActive(false);
    }

    /// <summary>
    /// Both views start hidden so that exactly one is turned on below. The click handlers are added
    /// here; _Dispose removes only the first three.
    /// </summary>
    protected override void _Init()
	{
        firstLogin.SetActive(false);
        loginPanel.SetActive(false);
        Pool.GetComponent<UIEventListener>(btnFacebookLogin).onClick += _OnClickBtnLogin;
        Pool.GetComponent<UIEventListener>(btnFastLogin).onClick += _OnClickFastLogin;
        Pool.GetComponent<UIEventListener>(btnGuestLogin).onClick += _OnClickBtnGuestLogin;
        Pool.GetComponent<UIEventListener>(UserItemInfo1).onClick += _OnClickUserItemInfo;
        Pool.GetComponent<UIEventListener>(UserItemInfo2).onClick += _OnClickUserItemInfo;
        Pool.GetComponent<UIEventListener>(UserItemInfo3).onClick += _OnClickUserItemInfo;
        Pool.GetComponent<UIEventListener>(UserItemInfo4).onClick += _OnClickUserItemInfo;
        Pool.GetComponent<UIEventListener>(loginBtn).onClick += _OnClickLoginBtn;
        Pool.GetComponent<UIEventListener>(bangDingBtn).onClick += _OnClickBangDingBtn;
        Pool.GetComponent<UIEventListener>(otherLoginBtn).onClick += _OnClickOtherLoginBtn;
        Pool.GetComponent<UIEventListener>(popBtn).onClick += _OnClickPopBtn;
        if (PlayerPrefs.HasKey("LastAccount"))
        {
            firstLogin.SetActive(false);
            loginPanel.SetActive(true);
            // The same stored value goes into a local for display and into CurPlatform for the
            // login button.
            SDKPlatform LastAccount = (SDKPlatform)PlayerPrefs.GetInt("LastAccount");
            CurPlatform = (SDKPlatform)PlayerPrefs.GetInt("LastAccount");
            string userName = PlayerPrefs.GetString(LastAccount.ToString());
            ShowCurAccount(LastAccount, userName, curAccount.gameObject);
        }
        else
        {
            firstLogin.SetActive(true);
            loginPanel.SetActive(false);
        }
	}

    /// <summary>
    /// 点击用户信息框
    /// </summary>
    /// <param name="go"></param>
    private void _OnClickUserItemInfo(GameObject go)
    {
        switch(go.name)
        {
            case "Item1":
                 {
                     string userName = PlayerPrefs.GetString(SDKPlatform.Facebook.ToString());
                     ShowCurAccount(SDKPlatform.Facebook, userName, curAccount.gameObject);
                     CurPlatform = SDKPlatform.Facebook;
                     break;
                 }
            case "Item2":
                 {
                     string userName = PlayerPrefs.GetString(SDKPlatform.GooglePlay.ToString());
                     ShowCurAccount(SDKPlatform.GooglePlay, userName, curAccount.gameObject);
                     CurPlatform = SDKPlatform.GooglePlay;
                     break;
                 }
            case "Item3":
                {
                     string userName = PlayerPrefs.GetString(SDKPlatform.Guest.ToString());
                     ShowCurAccount(SDKPlatform.Guest, userName, curAccount.gameObject);
                     CurPlatform = SDKPlatform.Guest;
                     break;
                 }
            case "Item4":
                firstLogin.SetActive(true);
                loginPanel.SetActive(false);
                break;
        }
        userView.SetActive(false);
    }
    /// <summary>
    /// 选择用
    /// </summary>
    /// <param name="go"></param>
    private void _OnClickPopBtn(GameObject go)
    {
        if (!userView.activeInHierarchy)
        {
            UserItemInfo1.SetActive(false);
            UserItemInfo2.SetActive(false);
            UserItemInfo3.SetActive(false);
            UserItemInfo4.SetActive(false);

            //刷新点击账号列表框
            if (PlayerPrefs.HasKey(SDKPlatform.Facebook.ToString()))
            {
                Layout_UserItemInfo item1 = UserItemInfo1.GetComponent<Layout_UserItemInfo>();
                item1.platformLogo.spriteName = "facebook2";
                item1.otherAccount.text = string.Empty;
                item1.userName.text = PlayerPrefs.GetString(SDKPlatform.Facebook.ToString());
                item1.frmae.gameObject.SetActive(true);
                UserItemInfo1.SetActive(true);
            }
            else
            {
                UserItemInfo1.SetActive(false);
            }

            if (PlayerPrefs.HasKey(SDKPlatform.GooglePlay.ToString()))
            {
                Layout_UserItemInfo item2 = UserItemInfo2.GetComponent<Layout_UserItemInfo>();
                item2.platformLogo.spriteName = "googleplay";
                item2.otherAccount.text = string.Empty;
                item2.userName.text = PlayerPrefs.GetString(SDKPlatform.GooglePlay.ToString());
                item2.frmae.gameObject.SetActive(true);
                UserItemInfo2.SetActive(true);
            }
            else
            {
                UserItemInfo2.SetActive(false);
            }

            if (PlayerPrefs.HasKey(SDKPlatform.Guest.ToString()))
            {
                Layout_UserItemInfo item3 = UserItemInfo3.GetComponent<Layout_UserItemInfo>();
                item3.platformLogo.spriteName = "youkedenglu";
                item3.otherAccount.text = string.Empty;
                item3.userName.text = PlayerPrefs.GetString(SDKPlatform.Guest.ToString());
                item3.frmae.gameObject.SetActive(true);
                UserItemInfo3.SetActive(true);
            }
            else
            {
                UserItemInfo3.SetActive(false);
            }

            Layout_UserItemInfo item4 = UserItemInfo4.GetComponent<Layout_UserItemInfo>();
            item4.platformLogo.gameObject.SetActive(false);
            item4.userName.gameObject.SetActive(false);
            item4.frmae.gameObject.SetActive(false);
            item4.otherAccount.gameObject.SetActive(true);
            UserItemInfo4.SetActive(true);
            userView.SetActive(true);

            // The grid is found among the first item's parents and is enabled only after every
            // item's visibility has been set.
            UIGrid grid = UserItemInfo1.GetComponentInParent<UIGrid>();
            grid.enabled = true;
        }
        else
        {
            userView.SetActive(false);
        }
    }
    /// <summary>
    /// 刷新当前账号信息
    /// </summary>
    /// <param name="sdkPlatform"></param>
    /// <param name="userName"></param>
    /// <param name="curAccount"></param>
    private void ShowCurAccount(SDKPlatform sdkPlatform,string userName,GameObject curAccount)
    {
        curAccount.GetComponent<Layout_UserItemInfo>().userName.text = userName;
        switch (sdkPlatform)
        {
            case SDKPlatform.Facebook :
                curAccount.GetComponent<Layout_UserItemInfo>().platformLogo.spriteName = "facebook2";
                bangDingBtn.gameObject.SetActive(false);
                break;
            case SDKPlatform.GooglePlay :
                curAccount.GetComponent<Layout_UserItemInfo>().platformLogo.spriteName = "googleplay";
                bangDingBtn.gameObject.SetActive(false);
                break;
            case SDKPlatform.Guest:
                curAccount.GetComponent<Layout_UserItemInfo>().platformLogo.spriteName = "youkedenglu";
                bangDingBtn.gameObject.SetActive(!(AccountManager.instance.fbBinded == ACCOUNT_BINDED.BINDED || AccountManager.instance.platformBinded == ACCOUNT_BINDED.BINDED));
                break;
        }
    }
    /// <summary>
    /// 获取当前账号
    /// </summary>
    /// <returns></returns>
    private void _OnClickLoginBtn(GameObject go)
    {
        switch ( CurPlatform)
        {
            case SDKPlatform.Facebook:
                GameConfig.PLATFORM = SDKPlatform.Facebook;
                SDKHelper.instance.ShowFBLoginView();
                break;
            case SDKPlatform.GooglePlay:
                GameConfig.PLATFORM = SDKPlatform.GooglePlay;
                SDKHelper.instance.ShowFBLoginView();
                break;
            case SDKPlatform.Guest:
				GameConfig.PLATFORM = SDKPlatform.Guest;
				if (_onClose != null)
				{
					_onClose();
					_onClose = null;
				}
				Pool.Recycle(gameObject);
                break;
        }
        PlayerPrefs.SetInt("LastAccount", (int)CurPlatform);
    }

	#endregion

	#region ----- Life Circle -----
	
	/// <summary>
	/// Removes the three first-login handlers added in _Init.
	/// </summary>
	protected override void _Dispose ()
	{
		Pool.GetComponent<UIEventListener>(btnFacebookLogin).onClick -= _OnClickBtnLogin;
		Pool.GetComponent<UIEventListener>(btnFastLogin).onClick -= _OnClickFastLogin;
		Pool.GetComponent<UIEventListener>(btnGuestLogin).onClick -= _OnClickBtnGuestLogin;
	}

    void OnLoggedIn()
    {

    }

	#endregion

	#region ----- Callback -----
    /// <summary>
    /// facebook 登录协议调用
    /// </summary>
    /// <param name="go"></param>
	private void _OnClickBtnLogin(GameObject go)
	{
        GameConfig.PLATFORM = SDKPlatform.Facebook;
        PlayerPrefs.SetInt("LastAccount", (int)GameConfig.PLATFORM);
        SDKHelper.instance.ShowFBLoginView();
	}
    /// <summary>
    /// 快速登录
    /// </summary>
    /// <param name="go"></param>
    private void _OnClickFastLogin(GameObject go)
    {
        GameConfig.PLATFORM = SDKPlatform.GooglePlay;
        PlayerPrefs.SetInt("LastAccount", (int)GameConfig.PLATFORM);
        SDKHelper.instance.ShowFBLoginView();
    }
	/// <summary>
	/// Guest path. _onClose is cleared after it runs, so the callback fires at most once per
	/// RegistOnClose.
	/// </summary>
	private void _OnClickBtnGuestLogin(GameObject go)
	{
		GameConfig.PLATFORM = SDKPlatform.Guest;
        PlayerPrefs.SetInt("LastAccount", (int)GameConfig.PLATFORM);
		if (_onClose != null)
		{
			_onClose();
			_onClose = null;
		}
		Pool.Recycle(gameObject);
	}
	#endregion
}
