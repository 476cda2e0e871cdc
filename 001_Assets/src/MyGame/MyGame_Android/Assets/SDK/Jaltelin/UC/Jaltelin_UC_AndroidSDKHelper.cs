/*
 * Android helper that calls UCGameSdk directly for init, role data, pay, logout and exit, and
 * still uses javaObject for device info. Start adds a UCCallbackMessage to the main camera and
 * does not call base.Start. ShowLoginView sets orientation and inits the SDK, and _GetUserInfo
 * builds a query-style string where only token is filled, from getSid.
 */
using UnityEngine;
using LitJson;

public class Jaltelin_UC_AndroidSDKHelper : AndriodSDKParent {
	
	protected override bool _useChartboost
	{
		get {
			return false;
		}
	}
	
	protected override bool _useFacebookHelp {
		get {
			return false;
		}
	}
	
	protected override bool _useJPush {
		get {
			return false;
		}
	}

	protected override void Start()
	{
        // Needs a camera tagged MainCamera; otherwise Camera.main is null and this line throws.
        Camera.main.gameObject.AddComponent<UCCallbackMessage>();

		string devicesInfo = javaObject.Call<string>("getDevicesInfo");
		Debug.Log("devicesInfo = " + devicesInfo);
		SDKHelper.instance.SetDevicesInfo(devicesInfo);
		SDKHelper.instance.OnMessage(MSG_GET_DEVEICES_INFO_FINISH);
	}

	public override void SendUserInfoTo (string message) {
		LitJson.JsonData jd = new LitJson.JsonData();

		 
		jd["roleId"]  = PlayerManager.me.playerId;
		jd["roleName"]  = PlayerManager.me.playerName;
		jd["roleLevel"]  = PlayerManager.me.playerLevel;
		// The server number and VIP level are cast to int, so they go out as plain JSON integers.
		jd["zoneId"]  = (int)AccountManager.instance.gameServerNo;
		jd["zoneName"]  = AccountManager.instance.gameServer.serverName;
		jd["balance"]  = PlayerManager.me.playerCoin;
		jd["vip"]  = (int)PlayerManager.me.playerVipLevel;
		Debug.Log("setExtendData " + jd.ToJson());

		UCGameSdk.submitExtendData("loginGameRole",jd.ToJson());
	}

	public override void LoginOut ()
	{
		UCGameSdk.logout ();
	}

	public override void DoExit ()
	{
		UCGameSdk.exitSDK();
	}
	
	
	
	// 购买道具
	public override void Buy(string[] info){
		string uid = info[0];
		string orderid = info[1];
		string exInfo = info[2];


        LitJson.JsonData jd = LitJson.JsonMapper.ToObject(exInfo);

		// The price is parsed from JSON text as a float. Player id, name and level become strings
		// by appending an empty string, and the order id is passed last.
		UCGameSdk.pay(true, 
		              float.Parse(jd["price"].ToString()), 
		              0,
		              PlayerManager.me.playerId + string.Empty,
		              PlayerManager.me.playerName + string.Empty,
		              PlayerManager.me.playerLevel + string.Empty,
		              exInfo,
		              "http://203.0.113.20:6005/ps/uccallback.do",
		              orderid);

	}
	
	protected override string _GetUserInfo()
	{
		Debug.Log("uc login success");
		
		return "type=&id=&userName=&token=" + UCGameSdk.getSid() + "&channelId=";
	}
	
	public override void ShowLoginView() {
        int appid = 0;
        int cpid = 0;




        UCGameSdk.setOrientation(1);
        
        
        bool debugMode = false;
        UCGameSdk.initSDK(debugMode, 0, appid, cpid, 0, string.Empty, true, false);
	}
}
