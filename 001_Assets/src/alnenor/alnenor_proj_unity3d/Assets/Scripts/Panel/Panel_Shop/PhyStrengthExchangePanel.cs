using UnityEngine;
using Basic;
using Basic.Managers;
using System;
using PureMVC.Patterns;

/// <summary>
/// Shows a dialog where the player trades diamonds for physical strength. `_Init` wires the buttons
/// and calls `UpdateContent`, which reads the player's exchange count and VIP level to pick the
/// price row and the cap. The OK handler checks the diamond balance and then the cap before it
/// sends `PHY_STRENGTH_EXCHANGE`; Cancel returns the panel to the pool.
/// </summary>
public class PhyStrengthExchangePanel : Panel
{	
	//*** Variable Declaration BEGIN ***//
	private Layout_PhyStrengthExchangePanel _mLayout;
	/// <summary>
	/// Number of allowed exchanges at the player's current VIP level, taken from the VIP template
	/// in `UpdateContent`.
	/// </summary>
	private int maxCount;
	/// <summary>
	/// Price row for the next exchange, indexed by the player's exchange count.
	/// </summary>
	private PhyStrengthExchangeItem item;
	//*** Variable Declaration END ***//

	
	//*** Function Declaration BEGIN ***//
	private Layout_PhyStrengthExchangePanel _layout
	{
		get
		{
			if(_mLayout == null)
			{
				_mLayout = this.GetComponent<Layout_PhyStrengthExchangePanel>();
			}
			return _mLayout;
		}
	}
	
	public UIButton btnCancel
	{
		get
		{
			return _layout.btnCancel;
		}
	}
	
	public UIButton btnOK
	{
		get
		{
			return _layout.btnOK;
		}
	}
	
	public UILabel txtContent
	{
		get
		{
			return _layout.txtContent;
		}
	}
	
	public UILabel txtDiamiond
	{
		get
		{
			return _layout.txtDiamiond;
		}
	}
	
	public UILabel txtpsPs
	{
		get
		{
			return _layout.txtpsPs;
		}
	}

	/// <summary>
	/// Blanks the labels so that stale text is not shown before `UpdateContent` runs.
	/// </summary>
	protected override void _PreStart ()
	{	
		txtContent.text = string.Empty;
		txtDiamiond.text = string.Empty;
		txtpsPs.text = string.Empty;
	}

	protected override void _Init()
	{
		Pool.GetComponent<UIEventListener>(btnCancel).onClick += _OnClickBtnCancel;
		Pool.GetComponent<UIEventListener>(btnOK).onClick += _OnClickBtnOK;
		
		base._Init();

		UpdateContent();
	}
	
	private void _OnClickBtnOK(GameObject go)
	{

		if(PlayerManager.me.playerDiamond < item.diamond)
		{
			Alert _alert = Pool.GetUI<Alert>("GUI_Alert",true);
			_alert.ShowDiamondNotEnough("");
		}
		else
		{
			// At the cap, VIP below 1 and VIP 1 to 14 get alerts that can open the diamond shop.
			// VIP 15 or above only gets a hint, and nothing is sent.
			if(PlayerManager.me.playerexchangePs >= maxCount)
			{
				if(PlayerManager.me.playerVipLevel < 1)
				{
					Pool.GetUI<Alert>("GUI_Alert",true).SetAlertInfo(OTManager.Get("diamond_vip_goto_buy_phy"),()=>{
						Facade.Instance.SendNotification("SHOW_DIAMONDSHOP");
					});
				}else if(PlayerManager.me.playerVipLevel >= 15)
				{
					Hint.Show(OTManager.Get("diamond_vip_goto_buy_phy2"));
				}else
				{
					Pool.GetUI<Alert>("GUI_Alert",true).SetAlertInfo(OTManager.Get("diamond_vip_goto_buy_phy1"),()=>{
						Facade.Instance.SendNotification("SHOW_DIAMONDSHOP");
					});
				}
				return;
			}
			
			Facade.Instance.SendNotification("PHY_STRENGTH_EXCHANGE");
		}
	}

	private void _OnClickBtnCancel(GameObject go)
	{
		Pool.Recycle(this.gameObject);
		Audio.PlayClickCancle();
	}
	
	protected override void _Dispose()
	{
		Pool.GetComponent<UIEventListener>(btnCancel).onClick -= _OnClickBtnCancel;
		Pool.GetComponent<UIEventListener>(btnOK).onClick -= _OnClickBtnOK;
		base._Dispose();
	}

	public void UpdateContent()
	{
		maxCount = Array.Find(TPLManager.instance.vipTplItems,(VipTplItem it)=>{return it.vip_level == PlayerManager.me.playerVipLevel;}).can_buy_phy_strength;

		// The count is clamped at 0 before indexing. For example, 2 exchanges so far select row 2,
		// the price of the third.
		item = TPLManager.instance.phyStrengthExchangeItems[Mathf.Max(0,(int)PlayerManager.me.playerexchangePs)];

		txtDiamiond.text = item.diamond.ToString();
		txtpsPs.text = item.phy_strength.ToString();
		txtContent.text = string.Format(OTManager.Get("buy_times",PlayerManager.me.playerexchangePs.ToString(),maxCount.ToString()));
	}
}
