/*
 * Android helper with the optional services off that forwards purchase and login to Java methods
 * on javaObject. Buy takes productId and price from the JSON in info[2], resolves the item name,
 * picks the pay URL by build type and sends the price as a float.
 */
using UnityEngine;

public class Jaltelin_Jaltelin_AndroidSDKHelper : AndriodSDKParent {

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

	// 购买道具
	public override void Buy(string[] info) {
		string uid = info[0];
		string orderid = info[1];
		string exInfo = info[2];
		LitJson.JsonData jd = LitJson.JsonMapper.ToObject(exInfo);
		string itemName = ShopGoodsManager.instance.GetCommodityById((int)jd["productId"]).commodity_name;
		// float.Parse on the JSON text, e.g. "6.5" gives 6.5f; text that is not a number throws.
		float price = float.Parse(jd["price"].ToString());
		string url = "http://203.0.113.10:6005/ps/pay.do";
		if (GameConfig.isRelease) {
			url = "http://203.0.113.20:6005/ps/pay.do";
		}
		
		javaObject.Call("doCharge",
		                new object[]{
			exInfo,
			itemName,
			url,
			price
		});
	}
	
	
	protected override string _GetUserInfo()
	{
		string userInfo = javaObject.Call<string>("cgGetUserInfo");
		return userInfo;
	}
	
	public override void ShowLoginView() {
		PlatformDataOther data = GameConfig.instance.other.Find (it=> it.key == "appId");
		PlatformDataOther data1 = GameConfig.instance.other.Find (it=> it.key == "appKey");
		PlatformDataOther data2 = GameConfig.instance.other.Find (it=> it.key == "channelID");
		
		// doLogin is called only when a channelID entry exists, and without one nothing happens.
		// Inside, the channel fallback can never apply, while a missing appId or appKey falls back
		// to fixed strings.
		if (data2 != null) {
			string id = data != null ?data.value :"YOUR_APP_ID" ;
			string key = data1 != null ? data1.value : "YOUR_APP_KEY";
			string channle = data2 != null ? data2.value : "1001";
			
			
			Debug.Log("JaltelinSDK init channelID " + channle);
			javaObject.Call("doLogin",
			                new object[]{
				id,
				key,
				channle
			});
		}
		
	}
}
