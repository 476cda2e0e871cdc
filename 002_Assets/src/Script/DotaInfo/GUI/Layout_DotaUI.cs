/*
 * Battle HUD references. They include a phalanx, a countdown and its parent, replay markers, stop
 * and auto buttons with a lock icon, and coin, reward and auto-fight labels. The HUD also holds
 * five transforms for reward placement and a reward parent, a next tip and turn counter, guild
 * team names, icons and team labels for both sides, tooltip and tutorial objects, a left-time
 * object with an offset, and a barrage object.
 */
using UnityEngine;
using WoW;
using JaldeLio;
using ClientServerCommon;
using JaldeLio.Table;

public class Layout_DotaUI : Layout_Panel 
{
	public Phalanx phalanx;
	public GameObject goTimeParent;
	public UILabel txtCountdown;
	public GameObject goIsRePlay;
	public UIButton btnStop;			//	回城按钮
	public UIButton btnAuto;			//	自动按钮
	public UISprite lockIcon;
	
	public UILabel txtCoin;		//	获得元宝
	public UILabel txtReward;		//	获得奖励才显示的字
	public UILabel txtAutoFight;		//	开启自动战斗才显示的字
	
	/// <summary>
	/// Pickup and count anchors are split into item and coin pairs, and rewardParentPos is kept
	/// separate from goRewardParent.
	/// </summary>
	public Transform rewardParentPos;
	public Transform itemPickupPos;	
	public Transform coinPickupPos;		
	public Transform itemCountPos;		
	public Transform coinCountPos;		
	public GameObject goRewardParent;	
	
	public UISprite goNextTip;
	public UILabel turnCount;
	
	public GameObject objReplayInfor;
	
	public GameObject goGuildTeamInfos;
	
	public UILabel guildTeamName1Label;
	public UILabel guildTeamName2Label;
	
	public UILabel guildName1;
	public UILabel guildName2;
	public UISprite teamIcon1;
	public UISprite teamIcon2;	
	public UILabel txtTeamName1;	//己方战队名
	public UILabel txtTeamName2;	//敌人战队名
	
	
	public GameObject goTooltip;
	public GameObject goToturialTip;
	
	public GameObject objLeftTime; //观战界面剩余时间
	public Vector3 leftTimeOffset;
	
	public GameObject barrageObj;
}
