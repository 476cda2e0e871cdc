/*
 * Draws a single reward icon from one sweep reward entry. The entry's type field decides how it is
 * rendered, and the count is written as "X" followed by the amount. The layout component is
 * fetched once and cached for the sprite and label properties.
 */
using UnityEngine;
using Basic.Managers;

    public class ExpeditonImageIcon : MonoBehaviour
{
    private const int CURRENCY_TYPE = 5;
    private Layout_ExpeditonImageIcon _mLayout;
    private Layout_ExpeditonImageIcon _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_ExpeditonImageIcon>();
            }
            return _mLayout;
        }
    }

    public UISprite pngReward
    {
        get
        {
            return _layout.pngReward;
        }
    }
    public UILabel txtRewardCount
    {
        get
        {
            return _layout.txtRewardCount;
        }
    }
    public UISprite bgIocn
    {
        get
        {
            return _layout.bgIocn;
        }
    }
    public UISprite sotne
    {
        get
        {
            return _layout.sotne;
        }
    }
    public void UpdateContent(NetProtocol.GetExpeditionRewardDown data)
    {
        Log.Debug("getExpeditionRewardDown.itemTplId" + data.itemTplId);
        Log.Debug("getExpeditionRewardDown.type" + data.type);
        switch (data.type)
        {
            // Type 1 uses a fixed coin sprite with an empty background frame.
            case 1:
                bgIocn.spriteName = string.Empty;
                pngReward.spriteName = "pt_jinbi";
                txtRewardCount.text = "X" + data.itemNum;
                break;
            // Type 3 is an item: its template id resolves to a goods entity, which sets the icon,
            // background and third sprite in one call.
            case 3:
                bgIocn.gameObject.SetActive(true);
                GoodsEntity goodsEntity = ItemManager.instance.GetGoodsEntity(data.itemTplId);
                UIUtil.SetItemSprite(pngReward, bgIocn, sotne, goodsEntity,true);
                txtRewardCount.text = "X" + data.itemNum;
                break;
            // Any other type changes nothing, so a reused icon keeps its earlier sprite and count.
            default:
                break;
        }

    }
}
