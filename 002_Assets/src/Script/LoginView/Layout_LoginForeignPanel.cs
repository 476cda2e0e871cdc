/*
 * Login panel for a foreign build. It holds three login buttons, two icon sprites and a button
 * name label, first-login and login panel objects, and login, bangDingBtn and pop buttons. It also
 * holds a current account object, a user view with four separate UserItemInfo objects, and an
 * other-login button.
 */
using UnityEngine;

public class Layout_LoginForeignPanel : Layout_Panel 
{
	public UIButton btnFacebookLogin;
	public UIButton btnFastLogin;
	public UIButton btnGuestLogin;
	public UISprite imgGameCenterIcon;
	public UISprite imgGooglePlayIcon;
	public UILabel txtButtonName;
	public GameObject firstLogin;
	public GameObject loginPanel;
	
	public UIButton loginBtn;
	public UIButton bangDingBtn;
	public UIButton popBtn;
	
	public GameObject curAccount;
	public GameObject userView;
	public GameObject UserItemInfo1;
	public GameObject UserItemInfo2;
	public GameObject UserItemInfo3;
	public GameObject UserItemInfo4;
	public UIButton otherLoginBtn;
}
