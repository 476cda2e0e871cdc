/*
 * Drives one gift cell. Awake attaches an ItemDisplay and finds the lock sprite and name label;
 * UpdateInfo then shows the goods, its name with count, and the lock state.
 */
using UnityEngine;

public class GiftItem : MonoBehaviour
{
	private UISprite _imgLock;
	private UILabel _txtName;
	private ItemDisplay _item;
	
	private void Awake()
	{
		_item = gameObject.AddComponent<ItemDisplay>();
		_imgLock = UIUtil.GetChildByName<UISprite>(gameObject, "imgItemLock");
		_txtName = UIUtil.GetChildByName<UILabel>(gameObject, "txtItemName");
	}

	public void UpdateInfo(GoodsSpec goodsSpec, bool isLocked)
	{
		GoodsEntity goodsEntity = ItemManager.instance.GetGoodsEntity(goodsSpec.goodsId);
		_item.UpdateContent(goodsEntity);
		// The name and lock children are optional; a missing one is skipped.
		if (_txtName != null)
		{
			_txtName.text = goodsEntity.goods_name + "x" + goodsSpec.num;
		}
		if (_imgLock != null)
		{
			if (isLocked == false)
			{
				_imgLock.gameObject.SetActive(false);
			}
			else
			{
				_imgLock.gameObject.SetActive(true);
			}
		}
	}
}
