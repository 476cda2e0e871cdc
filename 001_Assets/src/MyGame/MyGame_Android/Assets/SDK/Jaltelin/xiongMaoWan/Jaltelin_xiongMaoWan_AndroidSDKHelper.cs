/*
 * Android helper with the optional services off that logs in, out and exits through Java methods
 * and quits on the logout callback. Buy pulls serial, amount and app_subject from the JSON in
 * info[2] and calls doPay, and the channel label is always 136.
 */
using UnityEngine;

public class Jaltelin_xiongMaoWan_AndroidSDKHelper : AndriodSDKParent {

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
	
	public override void DoExit ()
	{
		javaObject.Call("doExit");
	}
	
	// 购买道具
	public override void Buy(string[] info){
		string uid = info[0];
		string orderid = info[1];
		string exInfo = info[2];
		
		Debug.Log("doCharge");

		LitJson.JsonData jd = LitJson.JsonMapper.ToObject(exInfo);
		// These explicit string casts need the three JSON values to be strings; a number there
		// makes the cast throw.
		string serial = (string) jd["serial"];
		string amount = (string) jd["amount"];
		
		string server_name = (string) jd["app_subject"];


		javaObject.Call("doPay",
		                new object[]{
			exInfo,
			serial,
			amount,
			server_name
		});
	}
	
	protected override short _DeserializeChannelLabel(string channelLabel) {
		return 136;
	}
	
	public override void ShowLoginView() {
		// doLogin receives a single true argument.
		javaObject.Call("doLogin",new object[]{true});
	}
}
