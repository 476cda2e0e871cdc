/*
 * Helper with the three optional services off that reports channel label 0. On login it shows
 * SelfLoginPanel and tells SDKHelper of success.
 */
using UnityEngine;
using Facebook.MiniJSON;

public class Dorvevia_Dorvevia_SDKHelper : SDKParent {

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

	protected override void Start() {
		base.Start();
	}

	// 购买道具
	public override void Buy(string[] info){
		string uid = info[0];
		string orderid = info[1];
		string exInfo = info[2];
		
		Debug.Log("doCharge");
		
		LitJson.JsonData jd = LitJson.JsonMapper.ToObject(exInfo);
		string itemName = ShopGoodsManager.instance.GetCommodityById((int)jd["productId"]).commodity_name;
		
	}
	
	protected override short _DeserializeChannelLabel(string channelLabel) {
		return 0;
	}
	
	public override void ShowLoginView() {
		SelfLoginPanel selfLoginPanel = Pool.GetUI<SelfLoginPanel>("GUI_SELF_LOGING", true);

		// Success is sent from the close callback, so login completes when the player dismisses
		// the panel, not when it opens.
		selfLoginPanel.RegistOnClose (() => {
			SDKHelper.instance.OnMessage(MSG_LOGIN_SUCCESS);
		});
	}
}
