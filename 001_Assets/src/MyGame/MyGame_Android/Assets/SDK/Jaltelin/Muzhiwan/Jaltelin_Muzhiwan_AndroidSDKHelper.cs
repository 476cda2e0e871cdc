/*
 * Android helper with the optional services off. It fetches device info on Start, reports login
 * success at once and sends purchases to doCharge with the JSON extra info and item name. LoginOut
 * and DoExit both call doLogout, DoExit then quits, and the channel label is always 126.
 */
using UnityEngine;

public class Jaltelin_Muzhiwan_AndroidSDKHelper : AndriodSDKParent {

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

	protected override void Start() {
		base.Start();
		string devicesInfo = javaObject.Call<string>("getDevicesInfo");
		Debug.Log("devicesInfo = " + devicesInfo);
		SDKHelper.instance.SetDevicesInfo(devicesInfo);
		SDKHelper.instance.OnMessage(MSG_GET_DEVEICES_INFO_FINISH);
	}

	protected override short _DeserializeChannelLabel(string channelLabel) {
		return 126;
	}

	public override void LoginOut ()
	{
		Debug.Log("LoginOut");
		javaObject.Call("doLogout");
	}
	
	public override void DoExit ()
	{
		// doLogout runs before Application.Quit, so the Java call is made while the app is still
		// running.
		javaObject.Call("doLogout");
		Application.Quit();
	}
	
	// 购买道具
	public override void Buy(string[] info)
	{
		string uid = info[0];
		string orderid = info[1];
		string exInfo = info[2];
		
		Debug.Log("doCharge");
		
		// info[2] must be JSON with an int-convertible productId for the commodity lookup.
		LitJson.JsonData jd = LitJson.JsonMapper.ToObject(exInfo);
		string itemName = ShopGoodsManager.instance.GetCommodityById((int)jd["productId"]).commodity_name;
		
		javaObject.Call("doCharge",
		                new object[]{
			exInfo,
			itemName
		});
	}


	public override void ShowLoginView() {
        SDKHelper.instance.OnMessage(MSG_LOGIN_SUCCESS);
	}
}
