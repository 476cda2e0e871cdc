/*
 * Android helper with the optional services off that fetches device info on Start and reports
 * login success at once. Logout uses the base version, and its callback returns to the game's
 * login through ReLogin. Buy sends only info[2] to doCharge, and the channel label is always 0.
 */
using UnityEngine;

public class Jaltelin_YouXiDuo_AndroidSDKHelper : AndriodSDKParent {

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
		base.Start();
		string devicesInfo = javaObject.Call<string>("getDevicesInfo");
		Debug.Log("devicesInfo = " + devicesInfo);
		SDKHelper.instance.SetDevicesInfo(devicesInfo);
		SDKHelper.instance.OnMessage(MSG_GET_DEVEICES_INFO_FINISH);
	}

	public override void LoginOut ()
	{
		base.LoginOut ();
	}

	public override void LogOutCallback ()
	{
		LoginHelper.instance.ReLogin();
	}

	public override void DoExit ()
	{
		base.DoExit ();
		// The base exit runs before Java's doExit is called.
		javaObject.Call("doExit");
	}

	// 购买道具
	public override void Buy(string[] info)
	{
		string uid = info[0];
		string orderid = info[1];
		string exInfo = info[2];
		
		Debug.Log("doCharge");
		
		javaObject.Call("doCharge",
		                new object[]{
			exInfo
		});
	}

	protected override short _DeserializeChannelLabel(string channelLabel) {
		return 0;
	}

	public override void ShowLoginView() {
        SDKHelper.instance.OnMessage(MSG_LOGIN_SUCCESS);
	}
}
