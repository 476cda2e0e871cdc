/*
 * Draws one real-money recharge offer and sends an order request when its buy button is clicked.
 * Assigning `ItemData` resolves the shop template, then fills the currency symbol, name, icon, VIP
 * experience, bonus percentage, description and price. The click path reads the same template, so
 * `ItemData` must be set before the button can be used.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using NetProtocol;
using Basic.Managers;

public class DiamondItem : MonoBehaviour
{
	private Layout_DiamondItem _mLayout;
	private ShopCommodityItem _shopCommodity;
	
	private ShopCommodity _shopCommodityTpl;

	/// <summary>
	/// These public fields are overwritten in `Awake` by child lookups by name, so values assigned
	/// in the inspector do not survive.
	/// </summary>
	public UILabel txtCostType;
	public UILabel txtPrice2;
	public UISprite imgDiscount;
	public UILabel txtVipExp;
	
	public UILabel txtBonus;
	
	private Layout_DiamondItem _layout
	{
		get
		{
			if(_mLayout == null)
			{
				_mLayout = this.GetComponent<Layout_DiamondItem>();
			}
			return _mLayout;
		}
	}
	
	public UILabel m_labDiamondName
	{
		get
		{
			return _layout.m_labDiamondName;
		}
	}
	
	public UISprite m_spDiamondIcon
	{
		get
		{
			return _layout.m_spDiamondIcon;
		}
	}

	public UILabel m_labPrice
	{
		get
		{
			return _layout.m_labPrice;
		}
	}

	public UILabel m_labIntro
	{
		get
		{
			return _layout.m_labIntro;
		}
	}

	public GameObject m_btnBuy
	{
		get
		{
			return _layout.m_btnBuy;
		}
	}

	/// <summary>
	/// Clears the layout labels so an unfilled cell shows nothing, hooks the buy button's click and
	/// press, and finds the extra labels by child name.
	/// </summary>
	void Awake()
	{
		m_labDiamondName.text = "";
		m_labPrice.text = "";
		m_labIntro.text = "";
		
		Pool.GetComponent<UIEventListener>(m_btnBuy).onClick += _OnClickBuy;
		Pool.GetComponent<UIEventListener>(m_btnBuy).onPress += _OnPress;

		txtCostType = UIUtil.GetChildByName<UILabel>(this.gameObject, "LabCostType",true);
		txtPrice2 = UIUtil.GetChildByName<UILabel>(this.gameObject, "LabPrice2",true);
		imgDiscount = UIUtil.GetChildByName<UISprite>(this.gameObject, "imgDiscount",true);
		txtVipExp = UIUtil.GetChildByName<UILabel>(this.gameObject, "txtVipExp",true);
		txtBonus = UIUtil.GetChildByName<UILabel>(this.gameObject, "txtBonus",true);
	}

	void _OnPress(GameObject go,bool state)
	{
		if(state)
		{
			transform.localScale = new Vector3(0.95f,0.95f,0.95f);
		}else
		{
			transform.localScale = Vector3.one;
		}
	}

	/// <summary>
	/// For the two guarded goods kinds, the purchase is refused with a hint when `GetTimeInterval`
	/// on `vipTime` returns 0 or less. Every other case sends the order message with the commodity
	/// id and the client token.
	/// </summary>
	private void _OnClickBuy(GameObject go)
	{
		GoodsEntity ge = ItemManager.instance.GetGoodsEntity(_shopCommodityTpl.type_id);

		//月卡和连续充值不允许重复购买
		if(( ge.type == 5 && ge.subtype == 13 ) || ( ge.type == 11 && ge.subtype == 30000 ))
		{
			//月卡
			if(TimeManager.instance.GetTimeInterval(PlayerManager.me.vipTime) <= 0)
			{
				Hint.Show(OTManager.Get("shop_repeated_month_card"));
				return;
			}
		}
		
		ProtocolManager.instance.SendMessage(13103,new Recharge_Order_Up(){commodityId = _shopCommodityTpl.commodity_id,autorCode = GameConfig.TOKEN} );

	}


	/// <summary>
	/// Write-only: looks up the template by `commodityId` and redraws the cell straight away.
	/// </summary>
	public ShopCommodityItem ItemData
	{
		set
		{

			_shopCommodity = value;

			_shopCommodityTpl = ShopGoodsManager.instance.GetCommodityById(_shopCommodity.commodityId);

			_UpdateItemData();
		}
	}

	/// <summary>
	/// Picks the currency symbol from the language and platform. Languages not listed leave the
	/// label's existing text.
	/// </summary>
	private void _SetCostType()
	{
		switch(GameConfig.LANGUAGE)
		{
		case Language.US:
			txtCostType.text = GameConfig.PLATFORM == MyPlatform.TYPE_10007 ? "Kreds" : "$";
			break;
		case Language.ZH_CN:
			if(GameConfig.PLATFORM == MyPlatform.TYPE_11004)
			{
				txtCostType.text = "Q点";
			}else
			{
				txtCostType.text = "¥";
			}

			break;
		case Language.RU:
			txtCostType.text = "RUB";
			break;
		}
	}

	void _UpdateItemData()
	{
		_SetCostType();

		m_labDiamondName.text = _shopCommodityTpl.commodity_name;
		
		GoodsEntity ge = ItemManager.instance.GetGoodsEntity(_shopCommodityTpl.type_id);

		// Defaults the VIP experience to the goods' own `event_value`. A gift pack may replace it
		// below.
		txtVipExp.gameObject.SetActive(true);

		txtVipExp.text = OTManager.Get("purchase_vip_exp",ge.event_value.ToString());

		// For a gift pack, the first contained item of type 5 subtype 13 provides the VIP
		// experience shown instead, and the bonus text is cleared. Later extra-reward handling can
		// still set the bonus text again.
		if(ge.type == 11)
		{
			//是礼包
			List<ItemGoods> lis = TPLManager.instance.GetBoxLotteryItems( ge.event_value);

			if(lis != null && lis.Count > 0)
			{
				for (int i = 0; i < lis.Count; i++) {
					if(lis[i].goodsEntity != null)
					{
						if(lis[i].goodsEntity.type == 5 && lis[i].goodsEntity.subtype  == 13)
						{
							txtVipExp.text = OTManager.Get("purchase_vip_exp",lis[i].goodsEntity.event_value.ToString());
							txtBonus.text = string.Empty;
							break;
						}
					}
				}
			}
		}

		
		m_spDiamondIcon.spriteName = ge.icon;

		if(_shopCommodityTpl.extra_rewards.Length > 0 )
		{
			string desc = ge.desc1;

			// Prefers the extra reward whose `index` equals the next purchase number (`buyTimes +
			// 1`), then falls back to the `index` 0 entry, which applies to any purchase.
			ShopCommodity.ExtraRewards extraReward = Array.Find(_shopCommodityTpl.extra_rewards,(ShopCommodity.ExtraRewards p)=>{return p.index == _shopCommodity.buyTimes + 1;});

			if(extraReward == null)
			{
				 extraReward = Array.Find(_shopCommodityTpl.extra_rewards,(ShopCommodity.ExtraRewards p)=>{return p.index == 0;});
			}

			if(extraReward == null)
			{
				m_labIntro.text = string.Empty;
				txtBonus.text = string.Empty;
			}else
			{
				if(_shopCommodityTpl.goods_num != 0)
				{
					// The bonus is the extra amount as a whole-number percentage of the base
					// amount. For example, 30 extra on 300 gives 10. When `goods_num` is 0 this
					// step is skipped and `txtBonus` keeps its previous text.
					int bonusRate = (int)((extraReward.rewardsNum *1.0f / _shopCommodityTpl.goods_num) * 100);

					txtBonus.text = OTManager.Get("gui_recharge_bonus",bonusRate.ToString());
				}

				if(GameConfig.PLATFORM == MyPlatform.TYPE_10007)
				{
					m_labIntro.text = string.Format(desc,extraReward.rewardsNum);
				}else
				{
					string extraDesc = string.Empty;
					// Only a purchase-specific reward (non-zero `index`) gets the once-only note
					// appended.
					if(extraReward.index != 0)
					{
						extraDesc = OTManager.Get("shop_commodity_only_buy_once");
					}
					m_labIntro.text = string.Format(desc,extraReward.rewardsNum) + extraDesc;
				}
			}
		
		}else
		{
			m_labIntro.text = ge.desc1;
		} 

		// Every platform except TYPE_10007 shows the cost minus 0.01. For example, a cost of 6 is
		// shown as 5.99.
		float fPrice = (GameConfig.PLATFORM == MyPlatform.TYPE_10007) ? _shopCommodity.cost : _shopCommodity.cost - 0.01f;
		
		m_labPrice.text = fPrice.ToString();
	}
	
	private void OnDestroy()
	{
		Pool.GetComponent<UIEventListener>(m_btnBuy).onClick -= _OnClickBuy;
		Pool.GetComponent<UIEventListener>(m_btnBuy).onPress -= _OnPress;
	}
}
