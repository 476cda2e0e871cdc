/*
 * Android helper that enables only _useJPush and drives a Java layer through javaObject for init,
 * auto-login, exit, logout, extra data and purchases. _InitPlatform runs the base init, stores
 * device info on SDKHelper and raises MSG_GET_DEVEICES_INFO_FINISH. Exit takes two steps: DoExit
 * calls Java's doExit, and ExitCallBack shows a confirm Alert whose confirm action notifies Java
 * and quits. Buy picks the callback URL by build type. It sends the digit-free item name and a
 * count, and the count is fixed at 1 for type 100 commodities.
 */
using UnityEngine;

using System.Collections.Generic;

using System.Text.RegularExpressions;
using LitJson;
using Basic;
using Basic.Managers;

public class Jaltelin_LengJing_AndroidSDKHelper :AndriodSDKParent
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
			return true;
		}
	}
	
	public override void _InitPlatform()
	{
		base._InitPlatform();
		// The device string is stored before the finish message is raised, so handlers of that
		// message can read it.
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
	
	
	public override void DoExit()
	{
		javaObject.Call("doExit");
	}

	public void ExitCallBack(string info)
	{
		// The confirm action calls onExitCallBack before Application.Quit, so Java hears of the
		// exit before the app closes.
		Alert alert = Pool.GetUI<Alert>("GUI_Alert");
		alert.SetAlertInfo(OTManager.Get("system_settings_if_quit"),
		                         () => {
			
			javaObject.Call("onExitCallBack");
			Application.Quit();
		},null);
	}
	
	public override void BeforeDestory()
	{
		javaObject.Call("beforeDestory");
	}
	
	public override void LoginOut()
	{
		javaObject.Call("doLogout");
	}
	
	public override void SendUserInfoTo (string message)
	{
		// The message string goes to doSetExtData unchanged.
		javaObject.Call("doSetExtData",
		                new object[]{
			message
		});
	}

    public override void Buy(params string[] info)
    {
        JsonData jd = LitJson.JsonMapper.ToObject(info[2]);

        ShopCommodity com = ShopGoodsManager.instance.GetCommodityById((int)jd["productId"]);

        // The callback URLs come from platformData, and non-release builds use the sandbox one.
        string url = GameConfig.instance.platformData.payCallbackUrl;
        if (!GameConfig.isRelease)
        {
            url = GameConfig.instance.platformData.payCallbackUrlSandBox;
        }

        // Commodities whose type_id equals CARDTYPEID (100) always send a count of "1". Every
        // other commodity sends the shop's count for its shoptype and id, as a string.
        if (com.type_id == CARDTYPEID)
        {
            javaObject.Call("doCharge",
                new object[]{
                    info[2],
                    url,
                    Regex.Replace(com.commodity_name,@"\d",string.Empty),
                    "1"
                });
        }
        else
        {
            javaObject.Call("doCharge",
                new object[]{
                info[2],
                url,
                Regex.Replace(com.commodity_name,@"\d",string.Empty),
                ShopGoodsManager.instance.GetCommodityCount(com.shoptype,com.commodity_id).ToString()
            });
            
        }

    }

    public const int CARDTYPEID = 100;

    static Dictionary<string, int> channelToLable = new Dictionary<string, int>()
    {
{"360",123},
                        {"baidumobilegame",112},
                        {"coolpad",109},
                        {"huawei",119},
                        {"xiaomi",117},
                        {"anzhi",118},
                        {"wandoujia",110},
                        {"oppo",122},
                        {"dangle",115},
                        {"sogou",114},
                        {"appchina",116},
                        {"pps",121},
                        {"lenovoopenid",111},
                        {"meizu",107},
                        {"jinli",108},
                        {"vivo", 120},
                        {"baofeng",127},
                        {"youku",128},
{"htc",130},
{"yyb",132},
{"kudong",133},
{"gfan",113},
{"chuyou", 134}
    };
	
	/// <summary>
	/// Matches the label exactly and case-sensitively, e.g. "xiaomi" gives 117 and "Xiaomi" does
	/// not match. An unknown label shows a hint with the label appended and then returns whatever
	/// the base method gives.
	/// </summary>
	protected override short _DeserializeChannelLabel(string channelLabel) {
		switch (channelLabel) {
		case "360":
			return 123;
		case "baidumobilegame":
			return 112;
		case "coolpad":
			return 109;
		case "huawei":
			return 119;
		case "xiaomi":
			return 117;
		case "anzhi":
			return 118;
		case "wandoujia":
			return 110;
		case "oppo":
			return 122;
		case "dangle":
			return 115;
		case "sogou":
			return 114;
		case "appchina":
			return 116;
		case "pps":
			return 121;
		case "lenovoopenid":
			return 111;
		case "meizu":
			return 107;
		case "jinli":
			return 108;
		case "vivo":
			return 120;
		case "baofeng":
			return 127;
		case "youku":
			return 128;
		case "htc":
			return 130;
		case "yyb":
			return 132;
		case "kudong":
			return 133;
		case "gfan":
			return 113;
		case "chuyou":
			return 134;
		default:
			Hint.Show("平台ID不正确" + channelLabel);
			break;
		}
		return base._DeserializeChannelLabel(channelLabel);
	}
	
	/// <summary>
	/// Shows nothing here; this helper's only login call is cgAutoLogin in AutoLogin.
	/// </summary>
	public override void ShowLoginView() {

	}
	
	/// <summary>
	/// After a logout the game returns to its own login through LoginHelper.ReLogin instead of
	/// quitting.
	/// </summary>
	public override void LogOutCallback () {
		LoginHelper.instance.ReLogin();
	}
}
