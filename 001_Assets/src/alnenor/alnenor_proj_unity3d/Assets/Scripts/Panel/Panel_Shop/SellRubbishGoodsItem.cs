/*
 * Shows one goods entry as an icon and a "name X count" label; assigning `ItemData` redraws it
 * straight away.
 */
using UnityEngine;
using Basic.Managers;


//没有按钮的垃圾替代背包

public class SellRubbishGoodsItem : MonoBehaviour
{


	//*** Variable Declaration BEGIN ***//

	private Layout_SellRubbishGoodsItem _mLayout;

	private ItemGoods m_ItemGoods;
	
	
	//*** Variable Declaration END ***//

	private Layout_SellRubbishGoodsItem _layout
	{
		get
		{
			if(_mLayout == null)
			{
				_mLayout = this.GetComponent<Layout_SellRubbishGoodsItem>();
			}
			return _mLayout;
		}
	}
	
	public UILabel m_labGoodsInfor 
	{
		get { 
			return _layout.m_labGoodsInfor;
		}
	}

	public UISprite m_spGoodsIcon
	{
		get { 
			return _layout.m_spGoodsIcon;
		}
	}

	public ItemGoods ItemData
	{
		get { 
			return m_ItemGoods;
		}
		set { 
			m_ItemGoods = value; 
			UpdateItemData();
		}
	}


	/// <summary>
	/// Builds the label from the goods name and the count. For example, an entry named Potion with
	/// num 3 shows "Potion X3".
	/// </summary>
	public void UpdateItemData()
	{
		m_labGoodsInfor.text = m_ItemGoods.goodsEntity.goods_name + " X" + m_ItemGoods.num;
		
		m_spGoodsIcon.spriteName = m_ItemGoods.goodsEntity.icon;
	}
}
