/*
 * A panel whose close area is the first BoxCollider on this object or its children, inactive ones
 * included. Clicking it recycles the panel into the pool. UpdateWipeRewardInfo fills the name, the
 * icon, grade and part sprites, the first description and the selling price. It leaves the panel
 * as it was when goods is null. The click listener is added in _Init and removed in _Dispose.
 */
using UnityEngine;

// Tip of a reward item (sweep, activity and mail rewards): name, icon, description and selling price.
public class WipeRewardInfo : Panel
{
    private Layout_WipeRewardInfo _mLayout;
    private BoxCollider _closeArea;

    private Layout_WipeRewardInfo _layout
    {
        get
        {
            if (_mLayout == null) _mLayout = GetComponent<Layout_WipeRewardInfo>();
            return _mLayout;
        }
    }

    public UILabel txtItemName { get { return _layout.txtItemName; } }
    public UISprite pngItemIcon { get { return _layout.pngItemIcon; } }
    public UISprite pngItemGrade { get { return _layout.pngItemGrade; } }
    public UILabel txtItemDes { get { return _layout.txtItemDes; } }
    public UILabel txtItemPrice { get { return _layout.txtItemPrice; } }
    public UISprite imgPart { get { return _layout.imgPart; } }

    protected override void _Init()
    {
        _closeArea = GetComponentInChildren<BoxCollider>(true);
        // With no collider found, the panel has no click-to-close.
        if (_closeArea != null) Pool.GetComponent<UIEventListener>(_closeArea).onClick += _OnClickClose;
    }

    protected override void _Dispose()
    {
        if (_closeArea != null) Pool.GetComponent<UIEventListener>(_closeArea).onClick -= _OnClickClose;
    }

    public void UpdateWipeRewardInfo(GoodsEntity goods)
    {
        if (goods == null) return;
        txtItemName.text = goods.goods_name;
        UIUtil.SetItemSprite(pngItemIcon, pngItemGrade, imgPart, goods);
        txtItemDes.text = goods.desc1;
        txtItemPrice.text = goods.sell_price.ToString();
    }

    private void _OnClickClose(GameObject go)
    {
        // Hands the object straight back to the pool.
        Pool.Recycle(gameObject);
    }
}
