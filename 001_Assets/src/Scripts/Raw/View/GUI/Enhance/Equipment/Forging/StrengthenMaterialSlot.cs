/*
 * Shows one forging material as icon sprites plus an owned/needed count label, and can play a
 * fly-away effect for it. Replace(ItemGoods, int) writes the label and then calls Attach, which
 * stores the item that observedItem and clicks read. Replace(int, int) wraps a bare goods id in a
 * new ItemGoods so that it takes the same path as an owned stack. Move leaves the slot itself
 * unchanged and animates temporary sprite copies instead. Clicking sends
 * "STRENGTHEN_PUSH_FORGING_ITEM" with the observed goods id.
 */
using UnityEngine;

using PureMVC.Interfaces;

public class StrengthenMaterialSlot : MonoBehaviour
{
    private Layout_StrengthenMaterialSlot _mLayout;
    private Layout_StrengthenMaterialSlot _layout
    {
        get
        {
            if (this._mLayout == null)
            {
                this._mLayout = GetComponent<Layout_StrengthenMaterialSlot>();
            }

            return this._mLayout;
        }
    }

    public string lackColor { get { return _layout.lackColor; } }
    public string enoughColor { get { return _layout.enoughColor; } }
    public UILabel needNumLabel { get { return _layout.needNumLabel; } }
    public Vector3 vec3To { get { return _layout.vec3To; } }
    public GameObject goTo { get { return _layout.goTo; } }
    public float facadeAlpha { get { return _layout.facadeAlpha; } }

    public UISprite imgIcon { get { return _layout.imgIcon; } }
    public UISprite imgBG { get { return _layout.imgBG; } }
    public UISprite imgPart { get { return _layout.imgPart; } }

    private ItemGoods _item;
    public ItemGoods observedItem { get { return _item; } }

    public void Start()
    {
        Pool.GetComponent<UIEventListener>(this).onClick += _OnClick;
    }

    public void Replace(ItemGoods item)
    {
        throw new System.Exception();
    }

    public void Replace(ItemGoods item, int needNum)
    {
        // The owned count is tinted with lackColor only when fewer are held than needed. With num
        // 3 and needNum 5 the label reads lackColor + "3[-]" + enoughColor + "/5", where "[-]"
        // ends the first color.
        string finalColor = enoughColor;
        if (item != null && item.num < needNum)
        {
            finalColor = lackColor;
        }

        if (item != null)
        {
            needNumLabel.text = finalColor + item.num + "[-]" + enoughColor + "/" + needNum;
        }
        else
        {
            needNumLabel.text = lackColor + "[-]" + enoughColor + "/0" + needNum;
        }

        Attach(item);
    }

    public void Replace(int id, int needNum)
    {
        GoodsEntity goodsEntity = ItemManager.instance.GetGoodsEntity(id);
        ItemGoods itemGoods = new ItemGoods();
        // The goods entity must exist: if GetGoodsEntity returns null, reading its id throws
        // before the display changes.
        itemGoods.PackagingGoods(new NetProtocol.GoodsArray() { goodsId = goodsEntity.id });
        Replace(itemGoods, needNum);
    }

    private void Attach(ItemGoods item)
    {
        if (item != null)
        {
            _item = item;

            UIUtil.SetItemSprite(imgIcon, imgBG, imgPart, ItemManager.instance.GetGoodsEntity(item.goodsId));
        }
        else
        {
            _item = null;

            imgIcon.spriteName = string.Empty;
            imgBG.spriteName = string.Empty;
        }
    }

    public void Move(float duration)
    {
        _MoveForeground(duration);
    }

    private void _MoveForeground(float duration)
    {
        // Two throwaway objects copy the background and icon sprites, each one depth above its
        // original so the copies draw over the slot.
        GameObject go1 = new GameObject();
        GameObject go2 = new GameObject();

        UISprite us1 = go1.AddComponent<UISprite>();
        UISprite us2 = go2.AddComponent<UISprite>();

        us1.spriteName = imgBG.spriteName;
        us1.type = imgBG.type;
        us1.atlas = imgBG.atlas;

        us1.height = imgBG.height;
        us1.width = imgBG.width;
        us1.depth = imgBG.depth + 1;

        us1.fillDirection = imgBG.fillDirection;
        us1.fillAmount = imgBG.fillAmount;
        us1.color = imgBG.color;

        us2.spriteName = imgIcon.spriteName;
        us2.type = imgIcon.type;
        us2.atlas = imgIcon.atlas;

        us2.height = imgIcon.height;
        us2.width = imgIcon.width;
        us2.depth = imgIcon.depth + 1;

        us2.fillDirection = imgIcon.fillDirection;
        us2.fillAmount = imgIcon.fillAmount;
        us2.color = imgIcon.color;

        // The copies are parented two levels above the slot and given the slot's own local scale
        // and position. They are then tweened toward vec3To while fading to facadeAlpha.
        go1.transform.parent = (gameObject.transform.parent as Transform).gameObject.transform.parent.gameObject.transform;
        go2.transform.parent = (gameObject.transform.parent as Transform).gameObject.transform.parent.gameObject.transform;

        go1.transform.localScale = gameObject.transform.localScale;
        go2.transform.localScale = gameObject.transform.localScale;
        go1.transform.localPosition = gameObject.transform.localPosition;
        go2.transform.localPosition = gameObject.transform.localPosition;

        TweenPosition.Begin(go1, duration, vec3To);
        TweenPosition.Begin(go2, duration, vec3To);
        TweenAlpha.Begin(go1, duration, facadeAlpha);
        TweenAlpha.Begin(go2, duration, facadeAlpha);

        // Each copy is destroyed after the same duration as its tweens, so it disappears as the
        // movement ends.
        Destroy(go1, duration);
        Destroy(go2, duration);
    }

    private void _MoveIcon()
    {
        
    }

    private void _OnClick(GameObject go)
    {
        // Expects an item attached by Replace; with none, observedItem is null and this throws.
        PureMVC.Patterns.Facade.Instance.SendNotification("STRENGTHEN_PUSH_FORGING_ITEM", observedItem.goodsEntity.id);
    }
}
