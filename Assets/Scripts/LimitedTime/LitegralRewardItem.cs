/*
 * Fills a goods cell when data is set. The icon is drawn by the NewActivityRewardItem on the
 * reward object, the name is looked up from the item table by goodsId, and the count comes from
 * num.
 */
using UnityEngine;

// A goods of a points reward: its icon (NewActivityRewardItem on reward), name and number.
public class LitegralRewardItem : MonoBehaviour, IAsynPhalanxItem<GoodsSpec>
{
    private Layout_LitegralRewardItem _mLayout;
    private GoodsSpec _data;

    private Layout_LitegralRewardItem _layout
    {
        get
        {
            if (_mLayout == null) _mLayout = GetComponent<Layout_LitegralRewardItem>();
            return _mLayout;
        }
    }

    public GoodsSpec data
    {
        get { return _data; }
        set
        {
            _data = value;
            // Null data leaves the cell as it was.
            if (_data == null) return;
            Pool.GetComponent<NewActivityRewardItem>(_layout.reward).UpdateContent(_data);
            GoodsEntity goods = ItemManager.instance.GetGoodsEntity(_data.goodsId);
            // An id not in the item table shows an empty name.
            _layout.txtName.text = goods != null ? goods.goods_name : string.Empty;
            // num 5 shows "x5".
            _layout.txtNum.text = "x" + _data.num;
        }
    }
}
