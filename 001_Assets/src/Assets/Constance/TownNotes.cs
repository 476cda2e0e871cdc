/// <summary>
/// Holds the PureMVC notification names for the town screen, each string equal to its constant's
/// name, so senders and the cases in TownMediator's switch match only through these values.
/// </summary>
public class TownNotes
{
	/// <summary>
	/// The body must be a TownUIBase.State; TownMediator casts it and re-activates the town bar
	/// before pushing.
	/// </summary>
	public const string PUSH_TOWNUI_STATE = "PUSH_TOWNUI_STATE";//推入提交当前状态
	/// <summary>
	/// The body must be a TownUIBase.State, which is passed to PopState.
	/// </summary>
	public const string POP_TOWNUI_STATE = "POP_TOWNUI_STATE";//弹出当前状态（回到上一项状态）
	public const string SHOW_TOWNUI_RIGHT_BAR = "SHOW_TOWNUI_RIGHT_BAR";//显示Town关闭按钮
	public const string HIDE_TOWNUI_RIGHT_BAR = "HIDE_TOWNUI_RIGHT_BAR";//隐藏Town关闭按钮
	public const string UPDATE_ACTIVITY_TIME = "UPDATE_ACTIVITY_TIME";//更新活动时间
	public const string UPDATE_SIGNINMONTH = "UPDATE_SIGNINMONTH";//签到按钮
	public const string UPDATE_TOWN_PLAYINFO = "UPDATE_TOWN_PLAYINFO";//更新城镇信息（每次模块结束时都会刷新）
	public const string SHOW_DOWN_GIFT_PANEL = "SHOW_DOWN_GIFT_PANEL";//显示预下载界面
	public const string HIDE_DOWN_GIFT_PANEL = "HIDE_DOWN_GIFT_PANEL";//隐藏预下载界面
	public const string SHOW_HIDE_MODULE = "SHOW_HIDE_MODULE";
	public const string FACEBOOK_BIND = "FACEBOOK_BIND";//facebook绑定界面
	public const string HIDE_FACEBOOK_BIND = "HIDE_FACEBOOK_BIND";
	/// <summary>
	/// The body must be a bool, passed straight to ShowNewPrivateChat.
	/// </summary>
	public const string SHOW_NEW_PRIVATE_CHAT_NOTIFICATION = "SHOW_NEW_PRIVATE_CHAT_NOTIFICATION";//点亮聊天按钮
	public const string SHOW_PRIVATE_CHAT = "SHOW_PRIVATE_CHAT";//显示聊天界面
    public const string SHOW_TOP_CENTER = "SHOW_TOP_CENTER";//显示玩家信息以及背包等按钮
    public const string HIDE_TOP_CENTER = "HIDE_TOP_CENTER";//隐藏玩家信息以及背包等按钮
    //显示hide回主城按钮
    public const string SHOW_TOP_RIGHT = "SHOW_TOP_RIGHT";
    public const string HIDE_TOP_RIGHT = "HIDE_TOP_RIGHT";
    public const string CHECK_BACK_TO_TOWN = "CHECK_BACK_TO_TOWN";//检测回主城
    //引导后打开成长基金界面
    public const string CHECK_SHOW_GROWTH_FUND = "CHECK_SHOW_GROWTH_FUND";
}
