/*
 * Draws one row of the exchange-result list. Assigning `item` looks up that exchange's price row
 * and shows the diamonds spent, the coins gained after the crit multiplier, and a crit label when
 * the multiplier is above 1.
 */
using UnityEngine;
using Basic;
using Basic.Managers;

public class CoinExchangePanelItem : MonoBehaviour
{	
	//*** Variable Declaration BEGIN ***//
	private Layout_CoinExchangePanelItem _mLayout;
	private NetProtocol.Coin_exchangeDown _item;
	//*** Variable Declaration END ***//
	
	
	private Layout_CoinExchangePanelItem _layout
	{
		get
		{
			if(_mLayout == null)
			{
				_mLayout = this.GetComponent<Layout_CoinExchangePanelItem>();
			}
			return _mLayout;
		}
	}
	
	public UILabel txtCoinNum
	{
		get
		{
			return _layout.txtCoinNum;
		}
	}
	
	public UILabel txtDiamondNum
	{
		get
		{
			return _layout.txtDiamondNum;
		}
	}
	
	public UILabel txtCrit
	{
		get
		{
			return _layout.txtCrit;
		}
	}
	
	
	public NetProtocol.Coin_exchangeDown item
	{
		get
		{ 
			return _item; 
		}
		set 
		{ 
			_item = value;
			UpdateContent();
		}
	}

	public void UpdateContent()
	{
		// The row's `lastTimes` indexes the same price table the panel uses, so it shows that
		// exchange's price rather than the current one.
		int updateTimes = _item.lastTimes;
		CoinExchangeItem tpl = TPLManager.instance.coinExchangeItems[updateTimes];
	
		if(_item.is_crit > 1)
		{
			txtCrit.text = OTManager.Get("coin_exchange_crit",_item.is_crit.ToString());
		}else
		{
			txtCrit.text = string.Empty;
		}
		
		// Coins shown are the base amount times the multiplier. For example, base 1000 with
		// `is_crit` 2 shows 2000; with `is_crit` 1 it shows 1000 and the crit label is empty.
		txtCoinNum.text = (tpl.coin * _item.is_crit).ToString();
		txtDiamondNum.text = tpl.diamond.ToString();
	}
}
