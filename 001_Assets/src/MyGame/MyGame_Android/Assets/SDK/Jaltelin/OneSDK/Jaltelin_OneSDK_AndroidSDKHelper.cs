/*
 * Android helper with all optional services off that reports role events and purchases to a Java
 * layer through javaObject. _InitPlatform runs the base init, then stores device info on SDKHelper
 * and raises MSG_GET_DEVEICES_INFO_FINISH. SendUserInfoTo matches the message text against three
 * SDKHelper.MessageType names and sends server and player details to the matching Java method. Buy
 * sends the JSON extra info, the digit-free item name and a count, with no callback URL.
 */
using UnityEngine;

using System.Collections.Generic;

using System.Text.RegularExpressions;
using LitJson;
using Basic;
using Basic.Managers;

public class Jaltelin_OneSDK_AndroidSDKHelper :AndriodSDKParent
{
	protected override bool _useChartboost
	{
		get {
			return false;
		}
	}
	
	protected override bool _useFacebookHelp
	{
		get {
			return false;
		}
	}
	protected override bool _useJPush
	{
		get {
			return false;
		}
	}
	
	public override void _InitPlatform()
	{
		base._InitPlatform();
		string devicesInfo = javaObject.Call<string>("getDevicesInfo");
		SDKHelper.instance.SetDevicesInfo(devicesInfo);
		SDKHelper.instance.OnMessage(MSG_GET_DEVEICES_INFO_FINISH);
	}
	
	public override void AutoLogin()
	{
		javaObject.Call("cgAutoLogin");
	}
	
	protected override string _GetUserInfo()
	{
		string userInfo = javaObject.Call<string>("cgGetUserInfo");
		return userInfo;
	}
	
	
	/// <summary>
	/// DoExit and BeforeDestory are overridden as empty, so their base versions never run for this
	/// helper.
	/// </summary>
	public override void DoExit()
	{
	}
	
	public override void BeforeDestory()
	{
	}
	
	public override void LoginOut()
	{
		javaObject.Call("doLogout");
	}
	
	public override void SendUserInfoTo (string message)
	{
		// The message is compared with enum names as text, e.g. "levelUp" selects Lvup, and any
		// other text sends nothing. All three calls pass the same five values, so AccountManager's
		// server and PlayerManager.me must be set first.
		if(message == SDKHelper.MessageType.createRole.ToString())
		{
			javaObject.Call("createRole",
			                new object[]{
				AccountManager.instance.gameServerNo,
				AccountManager.instance.gameServer.serverName,
				PlayerManager.me.playerId.ToString(),
				PlayerManager.me.playerName,
				PlayerManager.me.playerLevel				
			});
		} else if(message == SDKHelper.MessageType.enterServer.ToString())
		{
			javaObject.Call("enterGame",
			                new object[]{
				AccountManager.instance.gameServerNo,
				AccountManager.instance.gameServer.serverName,
				PlayerManager.me.playerId.ToString(),
				PlayerManager.me.playerName,
				PlayerManager.me.playerLevel		
			});
		} else if(message == SDKHelper.MessageType.levelUp.ToString())
		{
			javaObject.Call("Lvup",
			                new object[]{
				AccountManager.instance.gameServerNo,
				AccountManager.instance.gameServer.serverName,
				PlayerManager.me.playerId.ToString(),
				PlayerManager.me.playerName,
				PlayerManager.me.playerLevel		
			});
		}

	}
	
	public override void Buy(params string[] info)
	{
		JsonData jd = LitJson.JsonMapper.ToObject(info[2]);
		
		ShopCommodity com = ShopGoodsManager.instance.GetCommodityById((int)jd["productId"]);
		
		
		// Type 100 commodities send the count "1", and others send the shop count for that
		// commodity. The name loses every digit, e.g. "30 Gold" becomes " Gold".
		if (com.type_id == CARDTYPEID)
		{
			javaObject.Call("doCharge",
			                new object[]{
				info[2],
				Regex.Replace(com.commodity_name,@"\d",string.Empty),
				"1"
			});
		}
		else
		{
			javaObject.Call("doCharge",
			                new object[]{
				info[2],
				Regex.Replace(com.commodity_name,@"\d",string.Empty),
				ShopGoodsManager.instance.GetCommodityCount(com.shoptype,com.commodity_id).ToString()
			});
			
		}
		
	}
	
	public const int CARDTYPEID = 100;
	
	static Dictionary<string, int> channelToLable = new Dictionary<string, int>()
	{
		{"egame",137}
	};

	/// <summary>
	/// Only "egame" maps, to 137. Every label is logged, and any other label also shows a hint and
	/// is passed to the base method.
	/// </summary>
	protected override short _DeserializeChannelLabel (string channelLabel)
	{
		Log.Error ("=====_DeserializeChannelLabel======>" + channelLabel);
		switch (channelLabel) {
		case "egame":
			return 137;
			
		default:
			Hint.Show("平台ID不正确" + channelLabel);
			break;
		}
		return base._DeserializeChannelLabel(channelLabel);
	}
	
	public override void ShowLoginView() {
		
	}
	
	/// <summary>
	/// After a logout the game returns to its own login through LoginHelper.ReLogin.
	/// </summary>
	public override void LogOutCallback () {
		LoginHelper.instance.ReLogin();
	}
}
