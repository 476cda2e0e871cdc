#define USE_DEBUG_EDIT

using System.Collections.Generic;
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using Basic;
using Basic.Managers;
using Basic.Sdk;
using Basic.Net.Protocol;

#if UNITY_IOS 
#endif

public class LoginMediator : Mediator
{
    public string GUI_BACKGROUND = "GUI_BACKGROUND";
    public string SPLASH_ANIMATION = "login_animation_3d_idle";
    public string SPLASH_AUDIO_2 = "login_b";

    private EnterView _UI;
    private ServerSelectPanel _selectpanel;
    private PsdSendPanel _psdSendPanel;
    public static new string NAME = "LoginMediator";

    public LoginMediator()  : base(LoginMediator.NAME)
    {
    }
    public override void OnRegister()
    {
        _UI = Pool.GetUI<EnterView>("GUI_Entry");
    }	
	private void _ScaleForScreen(UITexture tex)
	{
		Vector3 scale = Vector3.one;
		if(AspectUtility.screenHeight * tex.width > AspectUtility.screenWidth * tex.height)
		{
			scale *= GameConfig.UISIZE.y / tex.height;
		}
		else
		{
			scale *= GameConfig.UISIZE.x / tex.width;
		}
		tex.transform.localScale = scale;
	}

    public override void OnRemove()
    {
		if(Engine.Instance.splash != null)
		{
			Pool.Recycle(Engine.Instance.splash);
			Engine.Instance.splash = null;
		}
        if (null != Engine.Instance.gameStartPanel)
        {
            SplashPanelHelper.DestroyUI(Engine.Instance.gameStartPanel);
            Engine.Instance.gameStartPanel = null;
        }
        Pool.Recycle(_UI.gameObject);
        _UI = null;
    }

    public override IList<string> ListNotificationInterests()
    {
        IList<string> list = new List<string>();
		list.Add(LoginNotes.SHOW_SELECT_PANEL);
		list.Add(LoginNotes.HIDE_SELECT_PANEL);
		list.Add(LoginNotes.UPDATE_SERVER);
		list.Add(LoginNotes.SHOW_LOGIN_LOGO);
		list.Add(LoginNotes.HIDE_LOGIN_LOGO);
        list.Add(LoginNotes.SHOW_CONNECT_FACEBOOK);
        list.Add(LoginNotes.HIDE_CONNECT_FACEBOOK);
        list.Add(LoginNotes.SHOW_CONNECT_GAMECENTER);
        list.Add(LoginNotes.HIDE_CONNECT_GAMECENTER);
        list.Add(LoginNotes.PAIR_TO_FIT_LOGIN_PREPARE_PROGRESS_PANEL);
        return list;
    }

	public override void HandleNotification(INotification notification)
	{
		switch (notification.Name)
		{
			case LoginNotes.UPDATE_SERVER:
				if(_UI != null)
				{
					_UI.UpdateServer();
				}
				break;

			case LoginNotes.SHOW_SELECT_PANEL:
				if(_selectpanel == null)
				{
					GameObject go = Pool.GetUI("GUI_SelectServer");
					_selectpanel = go.GetComponent<ServerSelectPanel>();
					SendNotification(LoginNotes.HIDE_LOGIN_LOGO);
				}
				break;

            case LoginNotes.HIDE_SELECT_PANEL:
				if(_selectpanel != null)
				{
					Pool.Recycle(_selectpanel.gameObject);
					_selectpanel = null;
					SendNotification(LoginNotes.SHOW_LOGIN_LOGO);
				}
				break;

			case LoginNotes.SHOW_LOGIN_LOGO:
				if (_UI !=null)
				{
					_UI.GoLogo.SetActive(true);
				}
				break;

			case LoginNotes.HIDE_LOGIN_LOGO:
				if (_UI !=null)
				{
					_UI.GoLogo.SetActive(false);
				}
				break;
            case LoginNotes.SHOW_CONNECT_FACEBOOK:
                LoadingPanel.ShowLoading(OTManager.Get("hint_connect_facebook"),true);
                break;
            case LoginNotes.HIDE_CONNECT_FACEBOOK:
                LoadingPanel.HideLoading();
                break;
            case LoginNotes.SHOW_CONNECT_GAMECENTER:
                LoadingPanel.ShowLoading(OTManager.Get("hint_connect_gameCenter"), true);
                break;
            case LoginNotes.HIDE_CONNECT_GAMECENTER:
                LoadingPanel.HideLoading();
                break;
            case LoginNotes.PAIR_TO_FIT_LOGIN_PREPARE_PROGRESS_PANEL:
                _UI.PairToFitLoginPrepareProgressPanel();
                break;
            default:
                break;
		}
	}
}
