/*
 * Shows one level's row in the rights panel: the level icon and up to three goods slots. Each slot
 * is an ItemDisplay plus a name label, both found in Awake.
 */
using UnityEngine;

internal class NobleGiftItem : MonoBehaviour
{
	private UISprite _imgNobleLevel;
	private UILabel _txtItemName_1;
	private UILabel _txtItemName_2;
	private UILabel _txtItemName_3;
	private ItemDisplay _item1;
	private ItemDisplay _item2;
	private ItemDisplay _item3;

	private void Awake()
	{
		_imgNobleLevel = UIUtil.GetChildByName<UISprite>(gameObject, "imgNobleLevel");
		_item1 = UIUtil.GetChildByName<Component>(gameObject, "item1").gameObject.AddComponent<ItemDisplay>();
		_item2 = UIUtil.GetChildByName<Component>(gameObject, "item2").gameObject.AddComponent<ItemDisplay>();
		_item3 = UIUtil.GetChildByName<Component>(gameObject, "item3").gameObject.AddComponent<ItemDisplay>();
		_txtItemName_1 = UIUtil.GetChildByName<UILabel>(gameObject, "txtName1", true);
		_txtItemName_2 = UIUtil.GetChildByName<UILabel>(gameObject, "txtName2", true);
		_txtItemName_3 = UIUtil.GetChildByName<UILabel>(gameObject, "txtName3", true);
	}

	/// <summary>
	/// Goods beyond the third are ignored. Slots and the level icon are only switched on here and
	/// never hidden. A level of 0 or below leaves the icon untouched.
	/// </summary>
	public void UpdateInfo(GoodsSpec[] goodsArray, int vipLevel)
	{
		if (vipLevel > 0)
		{
			_imgNobleLevel.gameObject.SetActive(true);
			_imgNobleLevel.spriteName = "HZ_lv" + vipLevel;
		}
		if (goodsArray.Length > 0)
		{
			_SetItem(_item1, _txtItemName_1, goodsArray[0]);
		}
		if (goodsArray.Length > 1)
		{
			_SetItem(_item2, _txtItemName_2, goodsArray[1]);
		}
		if (goodsArray.Length > 2)
		{
			_SetItem(_item3, _txtItemName_3, goodsArray[2]);
		}
	}
	
	/// <summary>
	/// Activates the slot and its label, then shows the goods with its name and count; for example,
	/// num 5 appends "x5" to the name.
	/// </summary>
	private void _SetItem(ItemDisplay item, UILabel name, GoodsSpec goodsSpec)
	{
		item.gameObject.SetActive(true);
		name.gameObject.SetActive(true);
		GoodsEntity goodsEntity = ItemManager.instance.GetGoodsEntity(goodsSpec.goodsId);
		item.UpdateContent(goodsEntity);
		name.text = goodsEntity.goods_name + "x" + goodsSpec.num;
	}
}
