/*
 * Shows a dialog where the player trades diamonds for coins, together with a scrolling list of
 * past exchange results. `_Init` wires the two buttons and the player-update listener, then calls
 * `UpdateContent`. `UpdateContent` reads the player's exchange count and VIP level to pick the
 * price row and the daily cap, and fills one list cell per entry in the shop proxy's result list.
 * The OK handler checks the diamond balance and the cap before it sends `COIN_EXCHANGE`.
 * `_moveFinishListener` makes sure the centre-on callback is attached once per refresh and removed
 * after the first finished move.
 */
using UnityEngine;
using Basic;
using Basic.Managers;
using System.Collections.Generic;
using System;
using PureMVC.Patterns;

public class CoinExchangePanel : Panel
{	
	//*** Variable Declaration BEGIN ***//
	private Layout_CoinExchangePanel _mLayout;
	/// <summary>
	/// Exchange cap for the player's current VIP level, refreshed in `UpdateContent` and checked
	/// against the exchange count on OK.
	/// </summary>
	private int maxCount;
	/// <summary>
	/// Price row for the next exchange, chosen in `UpdateContent` by the player's exchange count.
	/// </summary>
	private CoinExchangeItem item;
	
	/// <summary>
	/// True while `_OnMoveFinished` is subscribed to `centerOnChild`, so repeated refreshes never
	/// subscribe it twice.
	/// </summary>
	private bool _moveFinishListener = false;
	//*** Variable Declaration END ***//

	private Layout_CoinExchangePanel _layout
	{
		// Looks up the layout component on first use and caches it for later calls.
		get
		{
			if(_mLayout == null)
			{
				_mLayout = this.GetComponent<Layout_CoinExchangePanel>();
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

	public UILabel txtDiamond
	{
		get
		{
			return _layout.txtDiamond;
		}
	}

	public UILabel txtCoin
	{
		get
		{
			return _layout.txtCoin;
		}
	}

	public UISprite imgRewardBG
	{
		get
		{
			return _layout.imgRewardBG;
		}
	}

	public UIScrollView scrollView
	{
		get
		{
			return _layout.scrollView;
		}
	}

	public UICenterOnChild centerOnChild
	{
		get 
		{
			return _layout.centerOnChild;
		}
	}

	public PhalanxBox phalanxBoxReward
	{
		get
		{
			return _layout.phalanxBoxReward;
		}
	}

	private ShopProxy proxy
	{
		get
		{
			// Looked up through the facade on every access, so it always returns the proxy
			// currently registered under `ShopProxy.NAME`.
			return Facade.Instance.RetrieveProxy(ShopProxy.NAME) as ShopProxy;
		}
	}

	//*** Function Declaration BEGIN ***//

	protected override void _Init()
	{
		Pool.GetComponent<UIEventListener>(btnCancel).onClick += _OnClickBtnCancel;
		Pool.GetComponent<UIEventListener>(btnOK).onClick += _OnClickBtnOK;
		// Each player update is forwarded by `_OnPlayerInfoUpdate` as a notification rather than
		// redrawing this panel directly.
		EventManager.AddListener<Action>(PlayerManager.instance, "UPDATE_PLAYER", _OnPlayerInfoUpdate, false, false);
		UpdateContent();
	}

	/// <summary>
	/// Runs once after a centring move ends. It detaches itself, turns centring off so the list can
	/// be scrolled by hand again, and restricts the scroll view back inside its bounds.
	/// </summary>
	private void _OnMoveFinished()
	{
		if(_moveFinishListener)
		{

			centerOnChild.onMoveFinished -= _OnMoveFinished;
			centerOnChild.enabled = false;
			scrollView.RestrictWithinBounds(false,false,true);
			
			_moveFinishListener = false;
		}
	}

	public void OnClickBtnOK()
	{
		// Passes the panel's own object only because the handler signature needs one; the handler
		// does not read it.
		_OnClickBtnOK(this.gameObject);
	}

	private void _OnClickBtnOK(GameObject go)
	{
		// The balance is checked before the cap, so a player short of diamonds sees the not-enough
		// alert even when the cap is also reached.
		if(PlayerManager.me.playerDiamond < item.diamond)
		{
			Alert _alert = Pool.GetUI<Alert>("GUI_Alert",true);
			_alert.ShowDiamondNotEnough("");
		}
		else
		{
			// At the cap, the message depends on the VIP tier. Level 0 or below and levels 1 to 14
			// get an alert whose confirm opens the diamond shop; level 15 and up only gets a hint.
			if(PlayerManager.me.playerexchangeCoin >= maxCount)
			{
				if(PlayerManager.me.playerVipLevel <= 0)
				{
					Pool.GetUI<Alert>("GUI_Alert",true).SetAlertInfo(OTManager.Get("diamond_vip_goto_buy"),()=>{
						Facade.Instance.SendNotification("SHOW_DIAMONDSHOP");
					});
				}
				else if(PlayerManager.me.playerVipLevel < 15)
				{
					Pool.GetUI<Alert>("GUI_Alert",true).SetAlertInfo(OTManager.Get("diamond_vip_goto_buy1"),()=>{
						Facade.Instance.SendNotification("SHOW_DIAMONDSHOP");
					});
				}
				else
				{
					Hint.Show(OTManager.Get("diamond_vip_goto_buy2"));
				}
				return;
			}

			Facade.Instance.SendNotification("COIN_EXCHANGE");
		}
	}

	private void _OnPlayerInfoUpdate()
	{
		Facade.Instance.SendNotification("UPDATE_SKILL_CONTENT");
	}

	public void OnClickBtnCancel()
	{
		_OnClickBtnCancel(this.gameObject);
	}
	
	/// <summary>
	/// Closes the panel first, then tells `ShopGoodsManager` listeners and the task system that it
	/// was dismissed.
	/// </summary>
	private void _OnClickBtnCancel(GameObject go)
	{
		Audio.PlayClickCancle();
		ToClosePanel();
		EventManager.instance.DispatchEvent(ShopGoodsManager.instance,"CLOSE_COIN_EXCHANGE_PANEL");
		Facade.Instance.SendNotification("TASK_HIDE_TARGET_PANEL",GotoCmd.Type.Gold);
	}

	protected override void _Dispose()
	{
		Pool.GetComponent<UIEventListener>(btnCancel).onClick -= _OnClickBtnCancel;
		Pool.GetComponent<UIEventListener>(btnOK).onClick -= _OnClickBtnOK;
		base._Dispose();
	}

	/// <summary>
	/// Rebuilds every label and list cell from the current player state and the shop proxy. It is
	/// safe to call again after each exchange.
	/// </summary>
	public void UpdateContent()
	{
		if(!_moveFinishListener)
		{
			centerOnChild.enabled = true;
			centerOnChild.onMoveFinished += _OnMoveFinished;
			_moveFinishListener = true;
		}

		// Clamped at 0 so a negative count still indexes the first row. For example, 3 exchanges
		// so far selects `coinExchangeItems[3]`, the price of the fourth.
		int times = Mathf.Max(0,(int)PlayerManager.me.playerexchangeCoin);

		maxCount = Array.Find(TPLManager.instance.vipTplItems,(VipTplItem it)=>{return it.vip_level == PlayerManager.me.playerVipLevel;}).can_buy_coin_times;

		item = TPLManager.instance.coinExchangeItems[times];

		txtDiamond.text = item.diamond.ToString();
		txtCoin.text = item.coin.ToString();

		txtContent.text = string.Format(OTManager.Get("buy_times",PlayerManager.me.playerexchangeCoin.ToString(),maxCount.ToString()));
		
		List<NetProtocol.Coin_exchangeDown> list = proxy.CoinExchangeDownList;

		int count = list.Count;
		
		imgRewardBG.gameObject.SetActive(count>0);
		
		// Resizes the reward grid to `count` cells before they are filled below, so `items[i]`
		// exists for each `i` under `count`.
		phalanxBoxReward.Reset(count,1,count);
		
		for (int i = 0; i < count; i++) 
		{
			Pool.GetComponent<CoinExchangePanelItem>(phalanxBoxReward.items[i]).item = list[i];
		}


		// Targets the second-to-last cell. For example, 5 results give index 3, so the newest
		// entries are brought into view.
		int index = Mathf.Max(0,count - 2);

		// With 3 or fewer cells no centring happens, and the subscription made above stays until
		// some later move finishes.
		if(count > 3)
		{
			centerOnChild.CenterOn(phalanxBoxReward.items[index].transform);
		}

	}
}
