/*
 * Drives the growth fund panel, which switches between a level-invest tab and an invest-info feed.
 * _Init wires the buttons and loads the name lists and the fund 1 reward template.
 * UpdateContentFundData fills the buy buttons and one GrowthFundRewardItem row per fund 1 reward
 * from the proxy's bought and claimed state. Purchases and info requests go out through
 * ProtocolManager. UpdateContentInvestInfo merges the proxy's new entries and, on first display,
 * starts a polling coroutine. That coroutine shares three bool flags with UpdateContentInvestInfo
 * and, when replies bring nothing new, appends generated entries built from the random name parts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Basic.Managers;
using Basic;
using NetProtocol;
using PureMVC.Patterns;

public class GrowthFundPanel : Panel
{
	/// <summary>
	/// Backing cache for _layout, filled by GetComponent on first access.
	/// </summary>
	private Layout_GrowthFundPanel _mLayout;
	
	private UISprite _imgBtnInvestInfo;
	private UISprite _imgBtnLevelInvest;
	
	private MutualDepthController _layerManager;

	/// <summary>
	/// True while the invest-info tab is active; _GetInvestInfo keeps looping only while this stays
	/// true.
	/// </summary>
	private bool _isShowingInvestInfo;
	/// <summary>
	/// Whether the latest UpdateContentInvestInfo call found new entries in the proxy.
	/// </summary>
	private bool _hasNewInfo = false;
	/// <summary>
	/// Set when an info update arrives while the feed is already shown, and cleared after
	/// _GetInvestInfo adds a generated entry, so at most one generated entry follows each such
	/// update.
	/// </summary>
	private bool _hasGetNewInfo = false;
	/// <summary>
	/// Handle of the running _GetInvestInfo, kept so that starting it again first stops the old
	/// one.
	/// </summary>
	private Coroutine _getInvestInfoCoroutine;

	/// <summary>
	/// Every entry made by _RandomInfo, used to keep generated names distinct; cleared in _Dispose.
	/// </summary>
	public List<NetProtocol.GetGrowthFundInvestInfoCmdDown> investInfoRobot = new List<GetGrowthFundInvestInfoCmdDown>();
	/// <summary>
	/// Name parts; _RandomName joins one random element from each list in A, B, C order.
	/// </summary>
	public List<string> nameA;
	public List<string> nameB;
	public List<string> nameC;
	
	private Layout_GrowthFundPanel _layout
	{
		get
		{
			if (_mLayout == null)
			{
				_mLayout = GetComponent<Layout_GrowthFundPanel>();
			}
			return _mLayout;
		}
	}
	
	private GameObject _goLevelInvest
	{
		get { return _layout.goLevelInvest; }
	}
	
	private GameObject _goInvestInfo
	{
		get
		{
			return _layout.goInvestInfo;
		}
	}
	
	private UIButton _btnInvestInfo
	{
		get
		{
			return _layout.btnInvestInfo;
		}
	}
	
	private UIButton _btnLevelInvest
	{
		get { return _layout.btnLevelInvest; }
	}
	
	private UIButton _btnClose
	{
		get { return _layout.btnClose; }
	}
	
	private UIButton _btnHelp
	{
		get { return _layout.btnHelp; }
	}
	
	private UIButton _btnBuyNormal
	{
		get { return _layout.btnBuyNormal; }
	}
	
	private UIButton _btnBuyAdvanced
	{
		get { return _layout.btnBuyAdvanced; }
	}
	
	private PhalanxBox _phxReward
	{
		get { return _layout.phxReward; }
	}
	
	private PhalanxBox _phxInvestInfo
	{
		get
		{
			return _layout.phxInvestInfo;
		}
	}
	
	private UILabel _txtBtnBuyNormal
	{
		get
		{
			return _layout._txtBtnBuyNormal;
		}
	}
	
	private UILabel _txtBtnBuyAdvanced
	{
		get
		{
			return _layout._txtBtnBuyAdvanced;
		}
	}
	
	private UIScrollView _scrollView
	{
		get {
			return _layout.scrollView;
		}
	}
	
	private UICenterOnChild _centerOnChild
	{
		get { return _layout.centerOnChild; }
	}
	
	private GameObject _goBuyNormal
	{
		get { return _layout.goBuyNormal; }
	}
	
	private GameObject _goBuyAdvanced
	{
		get { return _layout.goBuyAdvanced; }
	}
	
	private UIScrollView _scrollViewInvestInfo
	{
		get
		{
			return _layout.scrollViewInvestInfo;
		}
	}

	public UILabel txtNormalCost 
	{
		get { return _layout.txtNormalCost; }
	}
	
	public UILabel txtAdvancedCost 
	{
		get { return _layout.txtAdvancedCost; }
	}
	
	/// <summary>
	/// Last tint applied to each buy group. UpdateContentFundData compares against it so gray or
	/// reset is applied only when the state changes.
	/// </summary>
	private Color _colorBuyNormal = Color.white;
	private Color _colorBuyAdvanced = Color.white;
	
	/// <summary>
	/// Bottom gradient put on the total-diamond labels while a fund cannot be bought.
	/// </summary>
	private Color _colorGradiantBottom = new Color32(255, 36, 35, 255);
	
	private GameObjectColorHelper _goNormalColorHelper;
	private GameObjectColorHelper _goAdvancedColorHelper;
	
	/// <summary>
	/// Reward tiers of fund id 1, which _RandomInfo uses to pick levels the player has already
	/// reached.
	/// </summary>
	private GrowthFundRewardTplItem[] _normalRewardTpl;
	
	public GrowthFundProxy proxy
	{
		get
		{
			return Facade.Instance.RetrieveProxy(GrowthFundProxy.NAME) as GrowthFundProxy;
		}
	}

	/// <summary>
	/// The name lists and reward template must be loaded here before _GetInvestInfo or _RandomInfo
	/// can run. The color helpers are built once here, and _Dispose clears them.
	/// </summary>
	protected override void _Init()
	{
		_InitLayerManager();
		_InitNameDatabase();

		_InitGrowthFundTpl();
		_goNormalColorHelper = new GameObjectColorHelper(_goBuyNormal);
		_goAdvancedColorHelper = new GameObjectColorHelper(_goBuyAdvanced);
		
		Pool.GetComponent<UIEventListener>(_btnClose).onClick += _OnClickBtnClose;
		Pool.GetComponent<UIEventListener>(_btnInvestInfo).onClick += _OnClickBtnInvestInfo;
		Pool.GetComponent<UIEventListener>(_btnLevelInvest).onClick += _OnClickBtnLevelInvest;
		Pool.GetComponent<UIEventListener>(_btnHelp).onClick += _OnClickBtnHelp;
		Pool.GetComponent<UIEventListener>(_btnBuyNormal).onClick += _OnClickBuyNormal;
		Pool.GetComponent<UIEventListener>(_btnBuyAdvanced).onClick += _OnClickBuyAdvanced;
	}
	
	/// <summary>
	/// Undoes each handler registration made in _Init, then sends CHECK_SHOW_GROWTH_FUND.
	/// </summary>
	protected override void _Dispose()
	{
		investInfoRobot.Clear();
		
		_goNormalColorHelper.Clear();
		_goAdvancedColorHelper.Clear();
		
		_goNormalColorHelper = null;
		_goAdvancedColorHelper = null;
		
		Pool.GetComponent<UIEventListener>(_btnClose).onClick -= _OnClickBtnClose;
		Pool.GetComponent<UIEventListener>(_btnInvestInfo).onClick -= _OnClickBtnInvestInfo;
		Pool.GetComponent<UIEventListener>(_btnLevelInvest).onClick -= _OnClickBtnLevelInvest;
		Pool.GetComponent<UIEventListener>(_btnHelp).onClick -= _OnClickBtnHelp;
		Pool.GetComponent<UIEventListener>(_btnBuyNormal).onClick -= _OnClickBuyNormal;
		Pool.GetComponent<UIEventListener>(_btnBuyAdvanced).onClick -= _OnClickBuyAdvanced;

		Facade.Instance.SendNotification("CHECK_SHOW_GROWTH_FUND");
	}
	
	/// <summary>
	/// Both tab sprites are registered with the same sprite name and value. The _Show methods call
	/// Outline on the active tab's sprite.
	/// </summary>
	private void _InitLayerManager()
	{
		_layerManager = new MutualDepthController();
		_imgBtnInvestInfo = _btnInvestInfo.GetComponent<UISprite>();
		_imgBtnLevelInvest = _btnLevelInvest.GetComponent<UISprite>();
		
		_layerManager.Add(_imgBtnInvestInfo, "an_xuanxiang_2", 0);
		_layerManager.Add(_imgBtnLevelInvest, "an_xuanxiang_2", 0);
	}
	
	private void _InitNameDatabase()
	{
		PlayerNameTpl playerNameTpl = Resourcer.Get<PlayerNameTpl>("TPL", "PlayerNameTpl");
		NameElement selfNames = null, otherNames = null;
		// Takes the entry whose language matches GameConfig.LANGUAGE and remembers an Elsewhere
		// entry as a fallback. If the loop ends without a match, selfNames holds the last entry
		// read, or null when that entry was the Elsewhere one; in the null case the fallback below
		// is used.
		for (int i = 0; i < playerNameTpl.tpls.Length; i++)
		{
			selfNames = playerNameTpl.tpls[i];
			if (selfNames.language == GameConfig.LANGUAGE) {
				break;
			} else if (selfNames.language == Language.Elsewhere) {
				otherNames = selfNames;
				selfNames = null;
			}
		}
		if(selfNames == null){
			selfNames = otherNames;
		}
		
		nameA = selfNames.nameA;
		nameB = selfNames.nameB;
		nameC = selfNames.nameC;
	}
	
	private void _InitGrowthFundTpl()
	{
		// Fund id 1 is the fund sold by the buy-normal button; id 2 is the one sold by the
		// buy-advanced button.
		GrowthFundTplItem normalFundTemp = Array.Find(TPLManager.instance.growthFundTplItems, it=>it.id == 1);
		_normalRewardTpl = normalFundTemp.rewards;
	}
	
	/// <summary>
	/// Disabling the active tab's button stops it from being clicked again. Clearing the flag ends
	/// the polling loop at its next check.
	/// </summary>
	private void _ShowLevelInvest()
	{
		_goLevelInvest.SetActive(true);
		_goInvestInfo.SetActive(false);
		
		_btnLevelInvest.isEnabled = false;
		_btnInvestInfo.isEnabled = true;
		
		_layerManager.Outline(_imgBtnLevelInvest, 10, true);
		
		_isShowingInvestInfo = false;
	}
	
	/// <summary>
	/// Mirror of _ShowLevelInvest; setting the flag lets _GetInvestInfo keep looping.
	/// </summary>
	private void _ShowInvestInformation()
	{
		_goLevelInvest.SetActive(false);
		_goInvestInfo.SetActive(true);
		
		_btnInvestInfo.isEnabled = false;
		_btnLevelInvest.isEnabled = true;
		
		_layerManager.Outline(_imgBtnInvestInfo, 10, true);

		_isShowingInvestInfo = true;
	}
	
	/// <summary>
	/// Only sends request 41003; the tab switch itself happens in UpdateContentInvestInfo.
	/// </summary>
	private void _OnClickBtnInvestInfo(GameObject go)
	{
		Audio.PlayClickOk();
		ProtocolManager.Send(41003, null);
	}
	
	private void _OnClickBtnLevelInvest(GameObject go)
	{
		Audio.PlayClickOk();
		_ShowLevelInvest();
	}
	
	private void _OnClickBtnClose(GameObject go)
	{
		Audio.PlayClickOk();
		Facade.Instance.SendNotification("HIDE_GROWTH_FUND_PANEL");
	}
	
	private void _OnClickBtnHelp(GameObject go)
	{
		Audio.PlayClickOk();
		Pool.GetUI<RulePanel>("GUI_RulePanel").UpdateContent(OTManager.Get("gui_GFP_rule_title"), OTManager.Get("gui_GFP_rule_text"));
	}
	
	/// <summary>
	/// Does nothing once fund 1 is bought. Otherwise it checks VIP level first, then diamonds.
	/// proxy.buyFundId is set and 41001 with id 1 is sent only inside the confirm callback.
	/// </summary>
	private void _OnClickBuyNormal(GameObject go)
	{
		Audio.PlayClickOk();
		bool growthFundNormalBought = proxy.HasBoughtFund(1);
		if(!growthFundNormalBought)
		{
			GrowthFundTplItem normalFundTemp = Array.Find(TPLManager.instance.growthFundTplItems, it=>it.id == 1);
			if(PlayerManager.me.playerVipLevel < normalFundTemp.need_vip)
			{
				// The alert's callback opens the diamond shop.
				Pool.GetUI<Alert>("GUI_Alert").SetAlertInfo(OTManager.Get("copy_vip_limit", normalFundTemp.need_vip.ToString()), () =>{
					Facade.Instance.SendNotification("SHOW_DIAMONDSHOP");
				});
				return;
			}
			if(PlayerManager.me.playerDiamond < normalFundTemp.need_diamonds)
			{
				Pool.GetUI<Alert>("GUI_Alert").ShowDiamondNotEnough(string.Empty);
				return;
			}
			Pool.GetUI<Alert>("GUI_Alert").SetAlertInfo(OTManager.Get("use_diamond_for_normal_fund", normalFundTemp.need_diamonds.ToString()), () =>{
				proxy.buyFundId = 1;
				ProtocolManager.Send(41001, 1);
			});
		}
	}
	
	/// <summary>
	/// Fund 1 must be bought first. Fund 2 is refused once the player's level reaches its
	/// maximum_level, then diamonds are checked, and confirming sends 41001 with id 2. No VIP check
	/// is made on this path.
	/// </summary>
	private void _OnClickBuyAdvanced(GameObject go)
	{
		Audio.PlayClickOk();
		
		bool growthFundNormalBought = proxy.HasBoughtFund(1);
		if(!growthFundNormalBought)
		{
			Hint.Show(OTManager.Get("have_not_buy_normal_fund"));
			return;
		}
		bool growthFundAdvancedBought = proxy.HasBoughtFund(2);
		if(!growthFundAdvancedBought)
		{
			GrowthFundTplItem advancedFundTemp = Array.Find(TPLManager.instance.growthFundTplItems, it=>it.id == 2);
			if(PlayerManager.me.playerLevel >= advancedFundTemp.maximum_level)
			{
				Hint.Show(OTManager.Get("gui_GFP_outoflevel"));
				return;
			}
			if(PlayerManager.me.playerDiamond < advancedFundTemp.need_diamonds)
			{
				Pool.GetUI<Alert>("GUI_Alert").ShowDiamondNotEnough(string.Empty);
				return;
			}
			Pool.GetUI<Alert>("GUI_Alert").SetAlertInfo(OTManager.Get("use_diamond_for_advanced_fund", advancedFundTemp.need_diamonds.ToString()), () =>{
				proxy.buyFundId = 2;
				ProtocolManager.Send(41001, 2);
			});
		}
	}
	
	/// <summary>
	/// Always resets to the level-invest tab first. A fund is buyable when VIP is at least
	/// need_vip, level is below maximum_level and the fund is not yet bought; fund 2 also needs
	/// fund 1 bought. For example, VIP 3 with need_vip 2, level 30 with maximum_level 40, and fund
	/// 1 unbought gives canGetNormal true.
	/// </summary>
	public void UpdateContentFundData()
	{
		_ShowLevelInvest();
		
		bool canGetNormal = false;
		bool canGetAdvanced = false;
		
		bool boughtNormal = proxy.HasBoughtFund(1);
		bool boughtAdvanced = proxy.HasBoughtFund(2);
		
		GrowthFundTplItem normalFundTemp = Array.Find(TPLManager.instance.growthFundTplItems, it=>it.id == 1);
		GrowthFundTplItem advancedFundTemp = Array.Find(TPLManager.instance.growthFundTplItems, it=>it.id == 2);
		
		txtNormalCost.text = normalFundTemp.need_diamonds.ToString();
		txtAdvancedCost.text = advancedFundTemp.need_diamonds.ToString();

		if(PlayerManager.me.playerVipLevel >= normalFundTemp.need_vip && PlayerManager.me.playerLevel < normalFundTemp.maximum_level)
		{
			canGetNormal = !boughtNormal;
		}
		if(PlayerManager.me.playerVipLevel >= advancedFundTemp.need_vip && boughtNormal && PlayerManager.me.playerLevel < advancedFundTemp.maximum_level)
		{
			canGetAdvanced = !boughtAdvanced;
		}
		
		UIUtil.SetButtonColor(_btnBuyNormal, canGetNormal ? Color.white : UIUtil.GrayColor);
		UIUtil.SetButtonColor(_btnBuyAdvanced, canGetAdvanced ? Color.white : UIUtil.GrayColor);
		
		// Tints change only on a state transition tracked by _colorBuyNormal. The total-diamond
		// label gets _colorGradiantBottom while gray and plain white otherwise.
		if (!canGetNormal && _colorBuyNormal != UIUtil.GrayColor)
		{
			_colorBuyNormal = UIUtil.GrayColor;
			_goNormalColorHelper.SetColorGray();
			_layout.txtNormalTotalDiamond.color = Color.white;
			_layout.txtNormalTotalDiamond.gradientBottom = _colorGradiantBottom;
		}
		else if(canGetNormal && _colorBuyNormal != Color.white)
		{
			_colorBuyNormal = Color.white;
			_goNormalColorHelper.ResetColor();
			_layout.txtNormalTotalDiamond.color = Color.white;
			_layout.txtNormalTotalDiamond.gradientBottom = Color.white;
		}
				
		// Same logic for fund 2, which also hides its effect object while it cannot be bought.
		if (!canGetAdvanced && _colorBuyAdvanced != UIUtil.GrayColor)
		{
			_colorBuyAdvanced = UIUtil.GrayColor;
			_goAdvancedColorHelper.SetColorGray();
			_layout.txtAdvancedTotalDiamond.color = Color.white;
			_layout.txtAdvancedTotalDiamond.gradientBottom = _colorGradiantBottom;
			_layout.goFxBuyAdvanced.gameObject.SetActive(false);
		}
		else if(canGetAdvanced && _colorBuyAdvanced != Color.white)
		{
			_colorBuyAdvanced = Color.white;
			_goAdvancedColorHelper.ResetColor();
			_layout.txtAdvancedTotalDiamond.color = Color.white;
			_layout.txtAdvancedTotalDiamond.gradientBottom = Color.white;
			_layout.goFxBuyAdvanced.gameObject.SetActive(true);
		}
		
		if(!boughtNormal)
		{
			_txtBtnBuyNormal.text = OTManager.Get("gui_BDP_btn_buy");
		}else
		{
			_txtBtnBuyNormal.text = OTManager.Get("gui_BDP_btn_havebought");
		}
		
		if(!boughtAdvanced)
		{
			_txtBtnBuyAdvanced.text = OTManager.Get("gui_BDP_btn_buy");
		}else
		{
			_txtBtnBuyAdvanced.text = OTManager.Get("gui_BDP_btn_havebought");
		}
		
		// One row per fund 1 reward; row i also shows fund 2's reward i, so both tables are read
		// by the same index.
		_phxReward.Reset(normalFundTemp.rewards.Length, 1, normalFundTemp.rewards.Length);
		for(int i = 0; i < normalFundTemp.rewards.Length; i ++){
			
			bool canNormalGet = false;
			bool canAdvancedGet = false;
			
			// A reward is claimable once its fund is bought, the player's level has reached the
			// reward level, and the proxy has no record of it being claimed.
			if(boughtNormal && PlayerManager.me.playerLevel >= normalFundTemp.rewards[i].level)
			{
				canNormalGet = !proxy.HaveGottenFundReward(1,normalFundTemp.rewards[i].level);
			}
			if(boughtAdvanced && PlayerManager.me.playerLevel >= advancedFundTemp.rewards[i].level)
			{
				canAdvancedGet = !proxy.HaveGottenFundReward(2,advancedFundTemp.rewards[i].level);
			}
			
			Pool.GetComponent<GrowthFundRewardItem>(_phxReward.items[i]).UpdateContent(i, canNormalGet, canAdvancedGet, boughtNormal, boughtAdvanced);
		}
	}
	
	/// <summary>
	/// New entries from the proxy are appended to its investInfo. On a call while the tab is
	/// hidden, the tab is shown, the full list is drawn and _GetInvestInfo is restarted. Later
	/// calls redraw only when new entries came, and they mark that a reply arrived.
	/// </summary>
	public void UpdateContentInvestInfo()
	{
		GetGrowthFundInvestInfoCmdDown[] info = proxy.HasNewInvestInfo();
		if(info != null && info.Length > 0){
			_hasNewInfo = true;
			proxy.AddInvestInfo(info);
		}else{
			_hasNewInfo = false;
		}
		
		if(!_isShowingInvestInfo)
		{
			_ShowInvestInformation();
			_UpdateContentPhxInvestInfo(proxy.investInfo.ToArray());
			if(_getInvestInfoCoroutine != null)
			{
				StopCoroutine(_getInvestInfoCoroutine);
			}
			_getInvestInfoCoroutine = StartCoroutine(_GetInvestInfo());
		}else{
			if(_hasNewInfo)
			{
				_UpdateContentPhxInvestInfo(proxy.investInfo.ToArray());
			}
			_hasGetNewInfo = true;
		}
	}
	
	private void _UpdateContentPhxInvestInfo(GetGrowthFundInvestInfoCmdDown[] investInfo)
	{
		// Null or empty input resets the grid to zero items.
		if(investInfo == null || investInfo.Length <= 0)
		{
			_phxInvestInfo.Reset(0, 0, 0);
			return;
		}
		
		// Each item is moved by the sum of maxHeight minus contentHeight over the items before it.
		// For example, with heights (100 max, 60 content) then (100, 80), item 0 moves 0, item 1
		// moves 40 and item 2 moves 60.
		Vector3 relativePosition = new Vector3(0f, 0f, 0f);
		
		_phxInvestInfo.Reset(investInfo.Length, 1, investInfo.Length);
		for(int i = 0; i < investInfo.Length; i ++)
		{
			_phxInvestInfo.items[i].transform.localPosition += relativePosition;
			GrowthFundInvestInfoItem item = Pool.GetComponent<GrowthFundInvestInfoItem>(_phxInvestInfo.items[i]);
			item.UpdateContent(investInfo[i]);
			relativePosition.y += item.maxHeight - item.contentHeight;
		}
		_scrollViewInvestInfo.ResetPositionToBottom();
	}
	
	/// <summary>
	/// Ticks every 10 seconds while the info tab is shown. Every 20 s it re-requests 41003. Every
	/// 30 s, if a reply has come since the last generated entry and it had nothing new, it appends
	/// one _RandomInfo entry. At t=60 both happen, generation first.
	/// </summary>
	private IEnumerator _GetInvestInfo()
	{
		int time = 0;
		while (_isShowingInvestInfo)
		{
			yield return new WaitForSeconds(10.0f);
			time += 10;
			
			if(_isShowingInvestInfo && time % 30 == 0 && _hasGetNewInfo && !_hasNewInfo)
			{
				proxy.AddInvestInfo(_RandomInfo());
				_UpdateContentPhxInvestInfo(proxy.investInfo.ToArray());
				_hasGetNewInfo = false;
			}

			if(_isShowingInvestInfo && time % 20 == 0){
				ProtocolManager.Send(41003, null);
			}

			// Resets before adding 10 could pass int.MaxValue; 2147483630 is the first multiple of
			// 10 that reaches this bound.
			if (time >= 2147483627)
			{
				time = 0;
			}
		}
	}
	
	/// <summary>
	/// Builds an entry with a name not used by any earlier generated entry, a random fund template
	/// id, and a level picked from the fund 1 reward levels the player has reached, or -1 if there
	/// are none.
	/// </summary>
	private GetGrowthFundInvestInfoCmdDown _RandomInfo()
	{
		string m_name = _RandomName();
		// Redraws until the name differs from every earlier generated name.
		while(investInfoRobot.Exists(it=>it.playerName == m_name)){
			m_name = _RandomName();
		}
		GetGrowthFundInvestInfoCmdDown robotInfo = new GetGrowthFundInvestInfoCmdDown(){playerName = m_name};
		robotInfo.id = TPLManager.instance.growthFundTplItems[UnityEngine.Random.Range(0, TPLManager.instance.growthFundTplItems.Length)].id;
		
		GrowthFundRewardTplItem[] result = Array.FindAll(_normalRewardTpl, it=>it.level <= PlayerManager.me.playerLevel);
		int actionTemp = -1;
		int playerLvTemp = -1;
		// With no reached levels, Range(0,7) yields action 1 or 2, so operation is 1. Otherwise
		// Range(0,11) maps 0-3 to 1, 4-6 to 2, 7-8 to 3 and 9-10 to 4, giving operation 1 a 7 in
		// 11 chance and operation 2 a 4 in 11 chance.
		if(result == null || result.Length <= 0)
		{
			int rdm = UnityEngine.Random.Range(0, 7);
			actionTemp = rdm < 4 ? 1 : 2;
		}else
		{
			int rdm = UnityEngine.Random.Range(0, 11);
			actionTemp = rdm < 4 ? 1 : rdm < 7 ? 2 : rdm < 9 ? 3 : 4;
			playerLvTemp = result[UnityEngine.Random.Range(0, result.Length)].level;
		}
		robotInfo.level = playerLvTemp;
		switch(actionTemp)
		{
			case 1: case 2: robotInfo.operation = 1; break;
			case 3: case 4: robotInfo.operation = 2; break;
		}
		investInfoRobot.Add(robotInfo);
		return robotInfo;
	}
	
	private string _RandomName()
	{
		string result = nameA[UnityEngine.Random.Range(0, nameA.Count)] + nameB[UnityEngine.Random.Range(0, nameB.Count)] + nameC[UnityEngine.Random.Range(0, nameC.Count)];
		return result;
	}
	
}
