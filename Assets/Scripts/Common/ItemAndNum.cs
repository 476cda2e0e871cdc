using System.Collections.Generic;
using UnityEngine;

// A goods entry of an alert's item list: icon, frame and part of the goods, its name and "xN".
// It has no layout component: its children are found by name (imgIcon, imgFrame, imgPart, txtName, txtNum).
public class ItemAndNum : MonoBehaviour
{
    private UISprite _imgIcon;
    private UISprite _imgFrame;
    private UISprite _imgPart;
    private UILabel _txtName;
    private UILabel _txtNum;
    private bool _found;

    public void UpdateContent(KeyValuePair<int, int> goodsAndNum)
    {
        _Find();
        GoodsEntity goods = ItemManager.instance.GetGoodsEntity(goodsAndNum.Key);
        if (goods != null && _imgIcon != null) UIUtil.SetItemSprite(_imgIcon, _imgFrame, _imgPart, goods);
        if (_txtName != null) _txtName.text = goods != null ? goods.goods_name : string.Empty;
        if (_txtNum != null) _txtNum.text = "x" + goodsAndNum.Value;
    }

    private void _Find()
    {
        if (_found) return;
        _found = true;
        _imgIcon = UIUtil.GetChildByName<UISprite>(gameObject, "imgIcon", true);
        _imgFrame = UIUtil.GetChildByName<UISprite>(gameObject, "imgFrame", true);
        _imgPart = UIUtil.GetChildByName<UISprite>(gameObject, "imgPart", true);
        _txtName = UIUtil.GetChildByName<UILabel>(gameObject, "txtName", true);
        _txtNum = UIUtil.GetChildByName<UILabel>(gameObject, "txtNum", true);
    }
}
