/*
 * Android helper that enables all three optional services and forwards init, device info, login,
 * auto-login, purchase and updates to Java methods on javaObject. Login, auto-login and purchase
 * act only when GameConfig.PLATFORM is SDK_LIENERUSSIA, and they call nothing on any other
 * platform.
 */
using UnityEngine;

public class Dorvevia_russia_AndroidSDKHelper : AndriodSDKParent {

	protected override bool _useFacebookHelp {
		get {
			return true;
		}
	}
	
	protected override bool _useJPush {
		get {
			return true;
		}
	}

	protected override bool _useChartboost {
		get {
			return true;
		}
	}
	
	public override void _InitPlatform()
	{
		Debug.Log("LORVARAFaceBookAndriodSDKHelper_InitPlatform");
		
		
		// cgInit receives a fixed service address plus the outward game id and game key from
		// GameConfig.
		javaObject.Call("cgInit",
		                new object[]{
			"http://203.0.113.30:8090/cxf/wsInterface/",
			GameConfig.PLATFORM_GAMEID_OUT,
			GameConfig.PLATFORM_GAMEKEY
		});
	}
	
	public override void StartGetDevicesInfo()
	{
		string devicesInfo = javaObject.Call<string>("getDevicesInfo");
		// The device string is stored before MSG_GET_DEVEICES_INFO_FINISH is raised, so handlers
		// of that message can read it.
		SDKHelper.instance.SetDevicesInfo(devicesInfo);
		SDKHelper.instance.OnMessage(MSG_GET_DEVEICES_INFO_FINISH);
	}
	
	public override void ShowLoginView() {
		
		
		switch (GameConfig.PLATFORM) {
		case SDKPlatform.SDK_LIENERUSSIA:
			javaObject.Call("cgShowLoginView");
			break;
		}
	}
	
	protected override string _GetUserInfo()
	{
		string userInfo = javaObject.Call<string>("cgGetUserInfo");
		return userInfo;
	}
	
	public override void AutoLogin()
	{
		switch (GameConfig.PLATFORM) {
		case SDKPlatform.SDK_LIENERUSSIA:
			javaObject.Call("cgAutoLogin");
			break;
		}
	}
	
	public override void Buy(params string[] info) {
		
		// The live callback URL is the default, and non-release builds switch to the sandbox one.
		string url = GameConfig.PAYCALLBACKURL;
		if (!GameConfig.isRelease) {
			url = GameConfig.PAYCALLBACKURLSANDBOX;
		}
		
		
		// info[2] is kept on SDKHelper.buy_exInfo for every platform, even when the switch below
		// calls nothing.
		SDKHelper.instance.buy_exInfo = info[2];
		
		switch (GameConfig.PLATFORM) {
		case SDKPlatform.SDK_LIENERUSSIA:
			javaObject.Call("cgStartBuyPage",
			                new object[]{
				info[0],
				info[1],
				info[2],
				url
			});
			break;
		}
	}
	
	public override void UpdateApp(string url)
    {
		// The url argument is not passed on, and goUpdating is called with no arguments.
		javaObject.Call("goUpdating");
	}

	public void AppjoltUpdateUserSegment(string info) {
		javaObject.Call("AppjoltUpdateUserSegment",
		                new object[]{
			info
		});
	}
}
