/*
 * Shows one growth fund reward row that pairs the fund 1 and fund 2 rewards at the same index,
 * each with its own claim button. GrowthFundPanel calls UpdateContent, which caches both reward
 * templates. The click handlers read those cached levels, record them with proxy.SetRewardInfo and
 * send request 41002 with the fund id and level, so they depend on UpdateContent having run first.
 */
using UnityEngine;
using System;
using Basic;
using Basic.Managers;
using NetProtocol;
using PureMVC.Patterns;

public class GrowthFundRewardItem : MonoBehaviour
{
	/// <summary>
	/// Cache for _layout, filled on first use.
	/// </summary>
	private Layout_GrowthFundRewardItem _mLayout;
	
	/// <summary>
	/// Set by UpdateContent and read by the click handlers.
	/// </summary>
	private GrowthFundRewardTplItem _normalRewardTpl;
	private GrowthFundRewardTplItem _advancedRewardTpl;
	
	private Layout_GrowthFundRewardItem _layout
	{
		get
		{
			if (_mLayout == null)
			{
				_mLayout = GetComponent<Layout_GrowthFundRewardItem>();
			}
			return _mLayout;
		}
	}
	
	private UIButton _btnGetNormal
	{
		get { return _layout.btnGetNormal; }
	}
	
	private UILabel _txtGetNormal
	{
		get { return _layout.txtGetNormal; }
	}
	
	private UIButton _btnGetAdvanced
	{
		get { return _layout.btnGetAdvanced; }
	}
	
	private UILabel _txtGetAdvanced
	{
		get { return _layout.txtGetAdvanced; }
	}
	
	private UILabel _txtReward
	{
		get { return _layout.txtReward; }
	}
	
	private PhalanxBox _phxNormal
	{
		get { return _layout.phxNormal; }
	}
	
	private PhalanxBox _phxAdvanced
	{
		get { return _layout.phxAdvanced; }
	}
	
	private UILabel _txtRewardPercent
	{
		get { return _layout.txtRewardPercent; }
	}
	
	private UILabel _txtRewardExtraPercent
	{
		 get { return _layout.txtRewardExtraPercent; }
	}
	
	public GrowthFundProxy proxy
	{
		get
		{
			return Facade.Instance.RetrieveProxy(GrowthFundProxy.NAME) as GrowthFundProxy;
		}
	}
	
	/// <summary>
	/// Click handlers are attached once per component instance.
	/// </summary>
	private void Awake()
	{
		Pool.GetComponent<UIEventListener>(_btnGetNormal).onClick += _OnClickBtnNormal;
		Pool.GetComponent<UIEventListener>(_btnGetAdvanced).onClick += _OnClickBtnAdvanced;
	}
	
	/// <summary>
	/// Removes the handlers added in Awake.
	/// </summary>
	private void Destroy()
	{
		Pool.GetComponent<UIEventListener>(_btnGetNormal).onClick -= _OnClickBtnNormal;
		Pool.GetComponent<UIEventListener>(_btnGetAdvanced).onClick -= _OnClickBtnAdvanced;
	}
	
	/// <summary>
	/// index must lie within both funds' reward arrays; otherwise a debug message is logged and
	/// nothing on the row changes.
	/// </summary>
	public void UpdateContent(int index, bool canGetNormal, bool canGetAdvanced, bool boughtGrowthFundNormal, bool boughtGrowthFundAdvanced)
	{
		GrowthFundTplItem normalFundTemp = Array.Find(TPLManager.instance.growthFundTplItems, it=>it.id == 1);
		GrowthFundTplItem advancedFundTemp = Array.Find(TPLManager.instance.growthFundTplItems, it=>it.id == 2);
		
		if(index >= normalFundTemp.rewards.Length || index >= advancedFundTemp.rewards.Length)
		{
			Log.Debug(" =========>> 配置表错误");
			return;
		}
		
		UIUtil.SetButtonColor(_btnGetNormal, canGetNormal ? Color.white : UIUtil.GrayColor);
		UIUtil.SetButtonColor(_btnGetAdvanced, canGetAdvanced ? Color.white : UIUtil.GrayColor);
		
		// Buttons are tinted white and enabled only when the caller reports the reward as
		// claimable.
		_btnGetNormal.isEnabled = canGetNormal;
		_btnGetAdvanced.isEnabled = canGetAdvanced;
		
		_normalRewardTpl = normalFundTemp.rewards[index];
		_advancedRewardTpl = advancedFundTemp.rewards[index];
		
		// Shows the claimed label only when the level is reached, the fund is bought and the
		// reward is not claimable. Every other case, including unbought or an unreached level,
		// shows the pick label.
		if(_normalRewardTpl.level <= PlayerManager.me.playerLevel && !canGetNormal && boughtGrowthFundNormal)
		{
			_txtGetNormal.text = OTManager.Get("growth_fund_gotten_reward");
		}else
		{
			_txtGetNormal.text = OTManager.Get("mail_panel_button_pick");
		}
		if(_advancedRewardTpl.level <= PlayerManager.me.playerLevel && !canGetAdvanced && boughtGrowthFundAdvanced)
		{
			_txtGetAdvanced.text = OTManager.Get("growth_fund_gotten_reward");
		}else
		{
			_txtGetAdvanced.text = OTManager.Get("mail_panel_button_pick");
		}
		
		// Label keys are built from level numbers. For example, a fund 1 level of 20 reads
		// gui_GFP_bonouns_20, while the extra key uses fund 2's level.
		_txtReward.text = OTManager.Get("gui_GFP_leveltitle", _normalRewardTpl.level.ToString());
		_txtRewardPercent.text = OTManager.Get("gui_GFP_bonouns_" + _normalRewardTpl.level);
		_txtRewardExtraPercent.text = OTManager.Get("gui_GFP_bonouns_extra_" + _advancedRewardTpl.level);
		
		// Each grid is one row with one icon per item in the tier.
		_phxNormal.Reset(1, _normalRewardTpl.items.Length, _normalRewardTpl.items.Length);
		for(int i = 0; i < _normalRewardTpl.items.Length; i ++)
		{
			Pool.GetComponent<ImageIcon>(_phxNormal.items[i]).UpdateContent(_normalRewardTpl.items[i].goodsId, _normalRewardTpl.items[i].num);
		}
		
		_phxAdvanced.Reset(1, _advancedRewardTpl.items.Length, _advancedRewardTpl.items.Length);
		for(int i = 0; i < _advancedRewardTpl.items.Length; i ++)
		{
			Pool.GetComponent<ImageIcon>(_phxAdvanced.items[i]).UpdateContent(_advancedRewardTpl.items[i].goodsId, _advancedRewardTpl.items[i].num);
		}
	}
	
	/// <summary>
	/// Records the claim in the proxy before sending 41002 for fund 1 at the cached level.
	/// </summary>
	private void _OnClickBtnNormal(GameObject go)
	{
		Audio.PlayClickOk();
		proxy.SetRewardInfo(1, _normalRewardTpl.level);
		ProtocolManager.Send(41002, new GetGrowthFundRewardCmdUp(){id = 1, level = _normalRewardTpl.level});
	}
	
	private void _OnClickBtnAdvanced(GameObject go)
	{
		Audio.PlayClickOk();
		proxy.SetRewardInfo(2, _advancedRewardTpl.level);
		ProtocolManager.Send(41002, new GetGrowthFundRewardCmdUp(){id = 2, level = _advancedRewardTpl.level});
	}
}
