/*
 * Android helper with the optional services off that logs in and out through Java methods and
 * quits on the logout callback. Buy reads serverNo, productId and price from the JSON in info[2]
 * and calls doPay, and the channel label is always 142.
 */
using UnityEngine;

public class Jaltelin_fanYue_AndroidSDKHelper : AndriodSDKParent {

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
	}
	
	public override void LoginOut ()
	{
		Debug.Log("loginOut");
		javaObject.Call("loginOut");
	}
	
	public override void LogOutCallback ()
	{
		Application.Quit();
	}
	
	// 购买道具
	public override void Buy(string[] info){
		string uid = info[0];
		string orderid = info[1];
		string exInfo = info[2];
		
		Debug.Log("fan yue doCharge");
		
		LitJson.JsonData jd = LitJson.JsonMapper.ToObject(exInfo);
		// serverNo and price are passed as their JSON text. doPay receives price, server, item
		// name and extra info, in that order.
		string serverId = jd["serverNo"].ToString();
		string itemName = ShopGoodsManager.instance.GetCommodityById((int)jd["productId"]).commodity_name;
		string price = jd["price"].ToString();

		
		javaObject.Call("doPay",
		                new object[]{
			price,
			serverId,
			itemName,
			exInfo
		});
	}
	
	protected override short _DeserializeChannelLabel(string channelLabel) {
		return 142;
	}
	
	public override void ShowLoginView() {
		javaObject.Call("doLogin");
	}
}
