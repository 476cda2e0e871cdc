/*
 * Connects purchase and login to Java methods on javaObject, with all three _use flags off. Buy
 * reads productId and price from the JSON in info[2], looks up the item name, picks a pay URL by
 * GameConfig.isRelease and calls doCharge. ShowLoginView reads appId, appKey and channelID from
 * GameConfig's other list and calls doLogin.
 */
using UnityEngine;

public class Dorvevia_Dorvevia_AndroidSDKHelper : AndriodSDKParent {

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
		// info needs at least three entries, and info[2] must be JSON whose productId converts to
		// int for the commodity lookup.
		LitJson.JsonData jd = LitJson.JsonMapper.ToObject(exInfo);
		string itemName = ShopGoodsManager.instance.GetCommodityById((int)jd["productId"]).commodity_name;
		// The price goes through its text form, so 6 and 6.5 both parse; text that is not a number
		// makes double.Parse throw.
		double price = double.Parse(jd["price"].ToString());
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


	protected override string _GetUserInfo() {
		string userInfo = javaObject.Call<string>("cgGetUserInfo");
		return userInfo;
	}

	public override void ShowLoginView() {
		// A key that is missing from the list gives null, and the checks below treat null the same
		// as empty, so either falls back to a fixed value.
		string id = GameConfig.instance.other.Exists (it=> it.key == "appId") ? GameConfig.instance.other.Find (it=> it.key == "appId").value : null;
		string key = GameConfig.instance.other.Exists (it=> it.key == "appKey") ? GameConfig.instance.other.Find (it=> it.key == "appKey").value : null;
		string channle = GameConfig.instance.other.Exists (it=> it.key == "channelID") ? GameConfig.instance.other.Find (it=> it.key == "channelID").value : null;

		if (string.IsNullOrEmpty (id)) {
			id = "YOUR_APP_ID";
		}

		if (string.IsNullOrEmpty (key)) {
			key = "YOUR_APP_KEY";
		}

		if (string.IsNullOrEmpty (channle)) {
			channle = "1001";
		}


		Debug.Log("JaltelinSDK init channelID " + channle);
		javaObject.Call("doLogin",
		                new object[]{
			id,
			key,
			channle
		});
	}
}
