/*
 * Android bridge for the Facebook and Google Play builds. Each override forwards to a Java object
 * through javaObject.Call and hands results back to SDKHelper.instance. The three flags set to
 * true make SDKParent.Awake add the Facebook helper, JPush and Chartboost components.
 * SDKParent.Start then calls _InitPlatform and StartGetDevicesInfo, in that order. Login,
 * auto-login and purchase branch on GameConfig.PLATFORM, because SDKFactory also picks this class
 * for the App Store platform value.
 */
using UnityEngine;

public class LORVARA_FaceBook_AndriodSDKHelper : AndriodSDKParent {

    public LORVARA_FaceBook_AndriodSDKHelper(){
    }

    protected override bool _useFacebookHelp {
        get {
            return true;
        }
    }

    protected override bool _useJPush{
        get { 
            return true;
        }
    }

    protected override bool _useChartboost {
        get {
            return true;
        }
    }



    public override void _InitPlatform () {
        Debug.Log("LORVARAFaceBookAndriodSDKHelper_InitPlatform");
        // Sends the service endpoint, the game id and the game key to the Java side's cgInit.
        javaObject.Call("cgInit", "http://203.0.113.10:8090/cxf/wsInterface/", GameConfig.PLATFORM_GAMEID_OUT, GameConfig.PLATFORM_GAMEKEY);
    }

    public override void StartGetDevicesInfo()
    {
        string info = javaObject.Call<string>("getDevicesInfo");
        // The info is stored before the finish message goes out, so listeners can already read it.
        SDKHelper.instance.SetDevicesInfo(info);
        SDKHelper.instance.OnMessage(SDKParent.MSG_GET_DEVEICES_INFO_FINISH);
    }

    public override void ShowLoginView () {
	    // Platform values other than these two show nothing and send no message.
	    switch(GameConfig.PLATFORM)
	    {
	    case SDKPlatform.LORVARA_FaceBook_GooglePlay :
		    javaObject.Call("cgShowLoginView");
		    break;
	    case SDKPlatform.LORVARA_Facebook_AppStore :
            // Login success is reported as soon as this panel closes.
            Pool.GetUI<LoginForeignPanel>("GUI_LoginPanelForeign", true).RegistOnClose(() =>
            {
                Debug.Log(" login_foreign is closing ....");
                _OnMessage(MSG_LOGIN_SUCCESS);
            });
		    break;
	    }
    }

    public override void BindAccount()
    {
        Log.Debug(" =====> bind account <===== ");
        // Only guest accounts are bound; other accounts are left alone.
        if (LoginHelper.instance.CheckPlatformIsGuest())
        {
            Log.Debug(" =====> bind account android googleplay");
            javaObject.Call("bingGoogleAccount");
        }
    }

    protected override string _GetUserInfo ()
    {
        string info = javaObject.Call<string>("cgGetUserInfo");
        return info;
    }
		
    public override void AutoLogin(){
	    switch(GameConfig.PLATFORM)
	    {
	    case SDKPlatform.LORVARA_FaceBook_GooglePlay :
		    javaObject.Call("cgAutoLogin");
		    break;
	    case SDKPlatform.LORVARA_Facebook_AppStore :
		    SDKHelper.instance.LoginFail();
		    break;
	    }
    }
		
    public override void Buy(params string[] info){
	    string platCallBack = GameConfig.PAYCALLBACKURL;
	    if(!GameConfig.isRelease){
            platCallBack = GameConfig.PAYCALLBACKURLSANDBOX;
	    }
	    // info needs at least three entries, and info[2] is kept on SDKHelper as buy_exInfo.
	    SDKHelper.instance.buy_exInfo = info[2];
        switch (GameConfig.PLATFORM)
        {
            case SDKPlatform.LORVARA_FaceBook_GooglePlay:
            case SDKPlatform.LORVARA_Facebook_AppStore:
            case SDKPlatform.LORVARA_Facebook_NoSDK:
                javaObject.Call("cgStartBuyPage", info[0], info[1], info[2], platCallBack);
                break;
        }
    }

    public override void UpdateApp(string url){
	    // The url argument is ignored.
	    javaObject.Call("goUpdating");
    }

    public void AppjoltUpdateUserSegment(string info)
    {
        javaObject.Call("AppjoltUpdateUserSegment", info);
    }


}
