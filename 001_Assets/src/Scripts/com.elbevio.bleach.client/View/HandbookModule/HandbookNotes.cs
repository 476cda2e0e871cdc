/// <summary>
/// 这里是对所有用到的通知消息 做一个命令化的名称定义  为什么要做这步呢 有利于阅读理解， 而不是凭空的一句记住
/// </summary>
public class HandbookNotes
{
	/// <summary>
	/// 显示武将推荐界面
	/// </summary>
	public const string SHOW_HERO_RECOMMONDPANEL = "SHOW_HERO_RECOMMONDPANEL";
	
	/// <summary>
	/// 隐藏武将推荐界面
	/// </summary>
	public const string HIDE_HERO_RECONMMONDPANEL = "HIDE_HERO_RECONMMONDPANEL";
}
