/*
 * Android helper with the optional services off that fetches device info on Start, logs in and out
 * through Java methods and quits on the logout callback. Buy sends doCharge the JSON extra info
 * and item name, and the channel label is always 120.
 */
using UnityEngine;

public class Jaltelin_Vivo_AndroidSDKHelper : AndriodSDKParent {

	protected override bool _useChartboost {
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
		// Device info is saved on SDKHelper before the finish message is raised.
		SDKHelper.instance.SetDevicesInfo(devicesInfo);
		SDKHelper.instance.OnMessage(MSG_GET_DEVEICES_INFO_FINISH);
	}

	public override void LoginOut () {
		Debug.Log("LoginOut");
		javaObject.Call("doLogout");
	}
	
	public override void LogOutCallback () {
		Application.Quit();
	}
	
	public override void DoExit () {
		base.DoExit ();
	}
	
	// 购买道具
	public override void Buy(string[] info){
		string uid = info[0];
		string orderid = info[1];
		string exInfo = info[2];
		
		Debug.Log("doCharge");
		
		// info[2] must be JSON with an int-convertible productId.
		LitJson.JsonData jd = LitJson.JsonMapper.ToObject(exInfo);
		string itemName = ShopGoodsManager.instance.GetCommodityById((int)jd["productId"]).commodity_name;
		
		javaObject.Call("doCharge",
		                new object[]{
			exInfo,
			itemName
		});
	}
	
	protected override short _DeserializeChannelLabel(string channelLabel) {
		return 120;
	}
	
	public override void ShowLoginView() {
		javaObject.Call("doLogin");
	}
}
