/*
 * Main guild view references. They cover guild name, resources and ID; a pre-fight label and fight
 * info object; both guilds' names, resources and resource bars; power, rank, win, notice and
 * own-rank labels; rank, shop, fight, expedition, manager and team battle buttons; a members
 * PhalanxBox with its scroll view; a note editor; and a button container with left and right
 * buttons.
 */
using UnityEngine;
using System.Collections.Generic;
using ClientServerCommon;
using JaldeLio.Table;
using WoW;
using JaldeLio;

public class Layout_GuildMainView : Layout_Panel
{
	public UILabel guildName;
	public UILabel guildRes;
	public UILabel guildId;
	
	public UILabel preGuildFightLabel;
	public GameObject objGuildFightInfo;
	
	/// <summary>
	/// Four labels declared on one line: own guild name and resources, then the opponent's name and
	/// resources.
	/// </summary>
	public UILabel textMyGuildName, textMyGuildResources, textOppGuildName, textOppGuildResources;
	
	public UISprite myGuildResourceBar;
	public UISprite oppGuildResourceBar;
	public UISprite holoForApplyingBtn;
	
	public UILabel guildPowerLabel;
	public UILabel guildRankLabel;
	public UILabel   guildWinNumLabel;
	public UILabel guildNoticeLabel;
	public UILabel myRankLabel;
	
	public UIButton guildRankBtn;
	public UIButton guildShopBtn;
	public UIButton guildFightBtn;
	public UIButton guildExpedition;
	
	public UISprite swordSprite;
	public UISprite crownSprite;
	public UILabel textRodPoint;
	
	public UISprite imgWinOrFail;
	
	public PhalanxBox members;
	public UIScrollView scrollView;
	
	public UIButton closeBtn;
	public UIButton webBtnClose;
	
	public UILabel endDistance;
	
	public UISprite spriteDotRed;
	public UIButton guildManagerBtn;
	
	public GameObject goRes;
	
	public GameObject resBar;
	public UIInput editor;
	public UILabel txtGuildNote;
	public UILabel guildNum;
	
	public UILabel guildSaveTips;
	
	public UIButton btnTeamBattle;
	public UILabel txtActive;
	public GameObject btnContainer;
	/// <summary>
	/// Unity serializes this list, so its order is the one set in the Inspector and is independent
	/// of btnContainer's children.
	/// </summary>
	public List<UIButton> buttonList;
	public UIButton btnRight;
	public UIButton btnLeft;
}
