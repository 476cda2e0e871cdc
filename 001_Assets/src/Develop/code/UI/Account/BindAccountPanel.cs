/*
 * Popup panel that binds or unbinds the account's Facebook and platform (labelled Google Play)
 * logins through SDKHelper. A button click registers a success callback with the SDK and opens its
 * view. The callback asks FaceBookHelper for a result code, and _CheckResultFacebook or
 * _PlatformBindSuccess then updates the AccountManager flags, reports the change to the server
 * with protocol 13108 and redraws with UpdateContent. _isBinding keeps repeat Facebook clicks out
 * until a callback clears it or the panel is disposed.
 */
using Basic.Managers;
using PureMVC.Patterns;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using NetProtocol;



public class BindAccountPanel : Panel {
	private UILabel _txtBindStatus;
	private UILabel _txtBindFacebook;
	private UIButton _btnBindFacebook;

	private UILabel _txtBindGamecenter;
	private UIButton _btnBindGamecenter;

	private UIButton _btnClose;

	/// <summary>
	/// Localized status texts cached by UpdateContent and combined into _txtBindStatus.
	/// </summary>
	private string _facebookStatus = string.Empty;
	private string _googleplayStatus = string.Empty;
	/// <summary>
	/// True while a Facebook bind or unbind is in flight.
	/// </summary>
	private bool _isBinding;

	protected override void _PreStart() {
		hasMask = true;
		isPopup = true;
	}

	protected override void _Init(){
		_InitReference();
		_InitListener();
	}

	private void _InitReference(){
		_txtBindStatus = UIUtil.GetChildByName<UILabel>(gameObject, "txtBindStatus");

		_btnBindFacebook = UIUtil.GetChildByName<UIButton>(gameObject, "btnBindFacebook");
		_txtBindFacebook = UIUtil.GetChildByName<UILabel>(_btnBindFacebook.gameObject, "txtBindFacebook");

		_btnBindGamecenter = UIUtil.GetChildByName<UIButton>(gameObject, "btnBindGamecenter");
		_txtBindGamecenter = UIUtil.GetChildByName<UILabel>(_btnBindGamecenter.gameObject, "txtBindGamecenter");

		_btnClose = UIUtil.GetChildByName<UIButton>(gameObject, "btnClose");
	}

	private void _InitListener(){
		// The Facebook handler is assigned with =, replacing any other handler, and _Dispose
		// clears it by setting null; the other two are added with += and removed with -=.
		Pool.GetComponent<UIEventListener>(_btnBindFacebook.gameObject).onClick = _OnClickBtnBindFacebook;
		Pool.GetComponent<UIEventListener>(_btnBindGamecenter.gameObject).onClick += _OnClickBtnBindGamecenter;
		Pool.GetComponent<UIEventListener>(_btnClose.gameObject).onClick += _OnClickBtnClose;
	}

	protected override void _Dispose(){
		Pool.GetComponent<UIEventListener>(_btnBindFacebook.gameObject).onClick = null;
		Pool.GetComponent<UIEventListener>(_btnBindGamecenter.gameObject).onClick -= _OnClickBtnBindGamecenter;
		Pool.GetComponent<UIEventListener>(_btnClose.gameObject).onClick -= _OnClickBtnClose;
		// Reset so a reopened panel accepts Facebook clicks again.
		_isBinding = false;
	}
	#region BindFacebook
	private void _OnClickBtnBindFacebook(GameObject go) {
		if(_isBinding) {
			return;
		}
		// Set before the SDK view opens, so a second click while it is open returns early.
		_isBinding = true;

        //bindFB才有用
        SDKHelper.instance.RegisterBindSuccess(FaceBookHelper.instance.BindSuccess);
        
        // The stored fb_BINDED value 0 starts the bind flow and 1 starts the unbind flow; any
        // other value clears _isBinding and does nothing.
        if (GamePrefs.GetInt("fb_BINDED") == 0) {

            Debug.Log("Run in -----------------------> Binded Android");
            SDKHelper.instance.RegistOnBindSuccess(() => {
                this.AndroidCallBack("bind_account");
            });

            SDKHelper.instance.ShowBindFBView();
            
        } else if (GamePrefs.GetInt("fb_BINDED") == 1) {
            Debug.Log("Run in -----------------------> unBinded Android");

            SDKHelper.instance.RegistOnBindSuccess(() => {
                this.AndroidCallBack("unbind_account");
            });

            SDKHelper.instance.ShowBindFBView();
            
        } else {
            _isBinding = false;
        }
	}

	/// <summary>
	/// Unlike the Facebook button, this path has no _isBinding guard.
	/// </summary>
	private void _OnClickBtnBindGamecenter(GameObject go) {
        SDKHelper.instance.RegisterBindSuccess(_PlatformBindSuccess);
        SDKHelper.instance.BindAccount();
	}

	private void _OnClickBtnClose(GameObject go){
		Facade.Instance.SendNotification("HIDE_ACCOUNT_BIND_PANEL");
	}

    /// <summary>
    /// Clears the in-flight flag, then checks the result of the requested action.
    /// </summary>
    private void AndroidCallBack(string message)
    {
        _isBinding = false;
        Debug.Log("Run in bind call----->back");
        _CheckResultFacebook(FaceBookHelper.instance.GetFacebookBinding(message));
    }

	// 左边显示现有的绑定状态，右边显示下一个操作
	public void UpdateContent() {
		// A flag of 1 counts as bound and any other value as unbound; each button label offers the
		// opposite action to the current state, while the status line shows the current state.
		bool fb = AccountManager.instance.fbBinded == 1;
        if (fb == false)
        {
            _txtBindFacebook.text = OTManager.Get("gui_bind_facebook");
            _facebookStatus = OTManager.Get("gui_bind_status_facebook_unbinded");
        }
        else
        {
            _txtBindFacebook.text = OTManager.Get("gui_unbind_facebook");
            _facebookStatus = OTManager.Get("gui_bind_status_facebook_binded");
        }
		bool gp = AccountManager.instance.platformBinded == 1;
        if (gp == false)
        {
            _txtBindGamecenter.text = OTManager.Get("gui_bind_googleplay");
            _googleplayStatus = OTManager.Get("gui_bind_status_googleplay_unbinded");
        }
        else
        {
			_txtBindGamecenter.text = OTManager.Get("gui_unbind_googleplay");
			_googleplayStatus = OTManager.Get("gui_bind_status_googleplay_binded");
        }
		// The format key takes the Facebook status first, then the Google Play status.
		_txtBindStatus.text = OTManager.Get("gui_bind_status", _facebookStatus, _googleplayStatus);
    }

    /// <summary>
    /// 邦定与解绑FB回调处理
    /// </summary>
    private void iOSBindCallBack(FBResult result) {
		// The flag is cleared first; success is judged by FB.IsLoggedIn rather than by the
		// contents of result, and on failure the hint shows the raw key string.
		_isBinding = false;
		if(FB.IsLoggedIn) {
			Debug.Log("iOS Bind Call Back Success !");
			_CheckResultFacebook(FaceBookHelper.instance.GetFacebookBinding("bind_account"));
		} else {
			Debug.Log("iOS Bind Call Back fail !");
			Hint.Show("BindNotSuccess");
		}
	
	}

    private void iOSUnbindCallBack(FBResult result)
    {
        _isBinding = false;
        if (FB.IsLoggedIn)
        {
            Debug.Log("iOS unBind Call Back Success!");
            _CheckResultFacebook(FaceBookHelper.instance.GetFacebookBinding("unbind_account"));
        }
        else
        {
            Hint.Show("unBindNotSuccess");
        }
    }

	/// <summary>
	/// Dispatches on the result code; a code not listed is ignored, with no hint and no redraw.
	/// </summary>
	private void _CheckResultFacebook(string result) {
		Debug.Log(" bind result : " + result);
		switch(result) {
		case "6600000"://绑定成功
			Hint.Show(OTManager.Get("6600000", "facebook"));
			// The local flag and user id are updated before 13108 informs the server; in this file
			// bindMsg 1 marks a bind and 2 an unbind.
			AccountManager.instance.fbBinded = 1;
            AccountManager.instance.fbBindedUserId = SDKHelper.instance.GetUserInfo().id;
			ProtocolManager.Send(13108, new SendBindMsgUp() {
				bindMsg = 1,
				BindPlatform = GameConfig.FACEBOOKID,
				BindUserId = FB.UserId
			});
			UpdateContent();
			break;
		case "6600001"://该facebook已绑定过别的账号
		case "6600002"://该账号已绑定2个FB账号
		case "6600003"://该账号已经绑定过相同类型的渠道
		case "6600004"://服务器内部错误
			// These error codes share one hint, keyed by the code itself with "facebook" as the
			// argument.
			Hint.Show(OTManager.Get(result, "facebook"));
			UpdateContent();
			break;
		case "6600005"://解除绑定成功
			Hint.Show(OTManager.Get("6600005"));
			AccountManager.instance.fbBinded = 0;
            ProtocolManager.Send(13108, new SendBindMsgUp() {
				bindMsg = 2,
				BindPlatform = GameConfig.FACEBOOKID,
				BindUserId = FB.UserId
			});
			UpdateContent();
			break;
		default:
			break;
		}
	}
	#endregion

	#region bindGooglePlay
	/// <summary>
	/// Chooses the query from the current state: a bound platform asks for the unbind result,
	/// otherwise the bind result. The hint is shown for every result before the switch runs, unlike
	/// the Facebook path.
	/// </summary>
	private void _PlatformBindSuccess() {
		string result = string.Empty;
		
		if (AccountManager.instance.platformBinded == 1) {
            result = FaceBookHelper.instance.GetGoogleplayBinding("unbind_account");
		} else {
			result = FaceBookHelper.instance.GetGoogleplayBinding("bind_account");
		}
		
		Debug.Log(" bind result : " + result);

		Hint.Show(OTManager.Get(result, "googleplay"));

		switch(result) {
		case "6600000"://绑定成功
			AccountManager.instance.platformBinded = 1;
            AccountManager.instance.platformBindedUserId = SDKHelper.instance.GetUserInfo().id;
            // The same platform constant 20000001 is sent for both bind and unbind, with the user
            // id taken from the SDK user info.
            ProtocolManager.Send(13108, new SendBindMsgUp() {
				bindMsg = 1,
				BindPlatform = 20000001,
                BindUserId = SDKHelper.instance.GetUserInfo().id
			});
			UpdateContent();
			break;
		case "6600005"://解除绑定成功
			AccountManager.instance.platformBinded = 0;
            ProtocolManager.Send(13108, new SendBindMsgUp() {
				bindMsg = 2,
				BindPlatform = 20000001,
                BindUserId = SDKHelper.instance.GetUserInfo().id
			});
			UpdateContent();
			break;
		default:
			break;
		}
	}
	#endregion
}
