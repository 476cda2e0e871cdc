/*
 * Guild rank panel with an Int32 MAX_RANK_NUM, an AsynPhalanx list, a close button and a selfRank
 * object.
 */
using UnityEngine;
using System;
using ClientServerCommon;
using WoW;

public class Layout_GuildRankPanel : Layout_Panel 
{
	public Int32 MAX_RANK_NUM;
	
	public AsynPhalanx constent;
	
	public UIButton closeBtn;
	
	public GameObject selfRank;		//当前玩家排名
}
