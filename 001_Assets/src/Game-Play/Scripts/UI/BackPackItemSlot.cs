/*
 * Backpack grid cell that shows one ItemGoods. Setting data or calling Replace goes to Attach,
 * which either fills the count label and sprites or clears them for null. Start hooks click and
 * hover handlers on the object's UIEventListener, and OnDestroy removes the same handlers. Hover
 * sends show and hide preview notifications through the PureMVC facade. A click hides the preview
 * and plays a sound; if an item is held, it also runs a scale tween and sends the slot-clicked
 * notification. Tween settings come from the required Layout component, which is fetched on first
 * access.
 */
using Basic.Managers;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

[RequireComponent (typeof(Layout_BackPackItemSlot))]
public class BackPackItemSlot : ItemSlot , IAsynPhalanxItem<ItemGoods>
{

	private Layout_BackPackItemSlot _mLayout;

    private ItemGoods _item;

	private Layout_BackPackItemSlot _layout
	{
		get
		{
			if (_mLayout == null)
			{
				_mLayout = GetComponent<Layout_BackPackItemSlot>();
			}
			
			return _mLayout;
		}
	}

	//左上角的text 碎片
	public UILabel txtLabel
	{
		get { return _layout.txtLabel; }
	}

	public float scale
	{
		get { return _layout.scale; }
	}

	public float delay
	{
		get { return _layout.delay; }
	}

	public float time
	{
		get { return _layout.time; }
	}

	public EaseType easeType
	{
		get { return _layout.easeType; }
	}

	public ItemGoods data
	{
		set
		{
			// The comparison only skips a redundant field write. Replace runs in both cases, so
			// the display is refreshed on every assignment.
			if (value != _item)	//相同的样式，相同的值，不进行赋值
			{
				_item = value;
			}
			
			if(_item != null)
			{
				Replace(_item);
			}
			else
			{
				Replace(null);
			}
		}

		get { return _item;}
	}

	public override ItemGoods observedItem
	{
		get { return _item; }
	}

	public override void Replace(ItemGoods item)
	{
		Attach(item);
	}

	public void Start() {
		Pool.GetComponent<UIEventListener>(gameObject).onClick += OnClickGoods;
		Pool.GetComponent<UIEventListener>(gameObject).onHover += OnHoverGoods;
	}


    private void Attach(ItemGoods item)
    {

		if (item != null)
		{
            _item = item;
             
			txtLabel.text = _item.num.ToString();

            UIUtil.SetItemSprite(imgIcon, imgBG, imgPart, ItemManager.instance.GetGoodsEntity(item.goodsId));
		}
		else
		{
			_item = null;

			// A null item clears the count and icon and hides the frame object. imgPart is left as
			// it was.
			txtLabel.text = string.Empty;
			imgIcon.spriteName = string.Empty;
			imgBG.gameObject.SetActive(false);
		}
    }



    private void OnClickGoods(GameObject go)
    {        

        // The preview is hidden on every click, including on an empty slot. The tween and the
        // clicked notification need a held item.
        Facade.Instance.SendNotification("BACKPACK_HIDE_GOODS_DETAILS_PREVIEW_PANEL", _item);

		Audio.PlayClickOk();

		if (observedItem != null)
		{
            iTweenExtensions.ScaleFrom(gameObject, Vector3.one * scale, time, delay, easeType);

            Facade.Instance.SendNotification("BACKPACK_CLICKED_SLOT", _item);

		}
    }

	private void OnHoverGoods(GameObject go, bool state)
	{
        if (state)//按住
        {
            Facade.Instance.SendNotification("BACKPACK_SHOW_GOODS_DETAILS_PREVIEW_PANEL", _item);

           
        }
        else
        {
            Facade.Instance.SendNotification("BACKPACK_HIDE_GOODS_DETAILS_PREVIEW_PANEL", _item);
        
        }
	}

    public void OnDestroy()
    {
        Pool.GetComponent<UIEventListener>(gameObject).onClick -= OnClickGoods;
        Pool.GetComponent<UIEventListener>(gameObject).onHover -= OnHoverGoods;
    }
}
