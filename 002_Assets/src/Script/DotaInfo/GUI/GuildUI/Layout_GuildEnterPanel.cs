/*
 * Guild entry panel references: close buttons, a create button, a search input with its button, a
 * result list and scroll view, a label for failed searches, and an Int32 create cost.
 */
using UnityEngine;
using System;
using ClientServerCommon;

public class Layout_GuildEnterPanel : Layout_Panel
{
	public Int32 CREATE_GUILD_COST ;
	
	public UIButton closeBtn;
	public UIButton webBtnClose;
	
	public UIButton createGuildBtn;
	
	public UIInput inputSearch;//搜索输入框
	public AsynPhalanx content;
	public UIButton searchBtn;
	
	public UIScrollView dragPanel;
	public UILabel tipsForFailedSearching;//当没有搜索到公会时候显示的字体
   
}
