/*
 * Shows one goods cell in a reward grid: the icon, a shortened count, and a star row for goods of
 * type 6. For those goods, the star count comes from the hero template named by the goods subtype.
 * Clicking the cell opens GUI_NewActivityRewardsItemInfoPanel with the goods last shown.
 */
using Basic.Managers;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using UnityEngine;

public class NewActivityRewardItem : MonoBehaviour
{
	private Layout_NewActivityRewardItem _mLayout;
	private GoodsEntity _showingGoods;
	private Vector3? _starsInitLocation;
	
	private Layout_NewActivityRewardItem _layout{ get{ if(_mLayout == null){ _mLayout = GetComponent<Layout_NewActivityRewardItem>(); } return _mLayout; } }

	// 物品原型
	public UISprite foreGroundSprite { get { return _layout.foreGroundSprite; } }
	// 物品图标
	public UISprite iconSprite { get { return _layout.iconSprite; } }
	// 图标遮罩
	public UISprite iconPart { get { return _layout.iconPart; } }
	// 数量标签
	public UILabel numLabel { get { return _layout.numLabel; } }
	// 星级, 只有英雄的时候显示
	public Phalanx stars { get { return _layout.stars; } }
	// 只是设置显示依赖
	public GoodsEntity showingGoods
	{
		get{ return _showingGoods; }
		private set{ _showingGoods = value; }
	} 

	// Use this for initialization
	void Start () 
	{
		Pool.GetComponent<UIEventListener>(this).onClick += _OnClickSelf;
	}
	
	void OnDestroy () 
	{
		Pool.GetComponent<UIEventListener>(this).onClick -= _OnClickSelf;
	}

	public void UpdateContent(GoodsSpec gs)
	{
		// var
		GoodsEntity entity = ItemManager.instance.GetGoodsEntity(gs.goodsId);
		showingGoods = entity;
		// With no goods entity the method stops after clearing showingGoods, leaving the old icon
		// and count visible.
		if(entity == null)
		{
			return;
		}
		// icon
		UIUtil.SetItemSprite(iconSprite, foreGroundSprite, iconPart, entity, false);
		// num
		string numStr = string.Empty;
		// Counts of 1000 and above use integer division to fill the thousands string, so 2500
		// passes 2 and the remainder is dropped.
		if(gs.num < 1000)
		{
			numStr = gs.num.ToString();
		}
		else
		{
			numStr = OTManager.Get("new_activity_rewards_num_k", (gs.num / 1000).ToString());
		}
		numLabel.text = numStr;
		// stars
		if(entity.type == 6)
		{
			HeroTplItem heroTplItem = HeroManager.instance.GetHeroTplItem(entity.subtype);
			stars.gameObject.SetActive(true);
			stars.Reset(1, heroTplItem.baseStar, heroTplItem.baseStar);
			// The first position seen is cached, so a reused cell always restarts from it and
			// shifts from earlier updates do not build up.
			if(_starsInitLocation == null)
			{
				_starsInitLocation = stars.gameObject.transform.localPosition;
			}
			stars.gameObject.transform.localPosition = _starsInitLocation.Value;
			// 如果是3星放到物品原型的正中间
			if(heroTplItem.baseStar <= 3)
			{
				Vector3 initLocation = _starsInitLocation.Value;
				// Centres rows of fewer than three stars by moving them right half a spacing per
				// missing star. For example, baseStar 1 moves the row by (3-1)*spacing/2, which is
				// one full spacing.
				Vector3 finalLocation = new Vector3(initLocation.x + (3 - heroTplItem.baseStar) * stars.spacing / 2, initLocation.y, initLocation.z);
				stars.gameObject.transform.localPosition = finalLocation;
			}
		}
		else
		{
			stars.gameObject.SetActive(false);
		}
	}

	void _OnClickSelf(GameObject go)
	{
		Audio.PlayClickOk();
		Pool.GetUI("GUI_NewActivityRewardsItemInfoPanel").GetComponent<NewActivityRewardsItemInfoPanel>().UpdateContent(showingGoods);
	}
}
