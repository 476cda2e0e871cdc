/*
 * Fills one reward slot from a GetExpeditionRewardDown. Type 1 shows a fixed sprite and hides the
 * background icon. Type 3 looks up the goods entry and lets UIUtil.SetItemSprite set the sprite,
 * background and stone. Any other type leaves the slot unchanged.
 */
using UnityEngine;
using NetProtocol;

public class ExpeditionGetRewardItem : MonoBehaviour {

    private const int CURRENCY_TYPE = 5;

    private Layout_ExpeditionGetRewardItem _mLayout;
    private Layout_ExpeditionGetRewardItem _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = this.GetComponent<Layout_ExpeditionGetRewardItem>();
            }
            return _mLayout;
        }
    }

    public UISprite pngReward
    {
        get { return _layout.pngReward; }
    }

    public UILabel txtRewardCount
    {
        get { return _layout.txtRewardCount; }
    }

    public UISprite bgIcon
    {
        get{ return _layout.bgIocn; }
    }

    public UISprite stone
    {
        get { return _layout.sotne; }
    }

    // 更新UI
    public void UpdateExpeditionGetRewardItem(GetExpeditionRewardDown data)
    {
        Log.Debug("getExpeditionRewardDown.itemTplId" + data.itemTplId);
        Log.Debug("getExpeditionRewardDown.type" + data.type);
        switch (data.type)
        {
            // 1:金币
            case 1:
                bgIcon.gameObject.SetActive(false);
                pngReward.spriteName = "pt_jinbi";
                // The count is prefixed with X, so an itemNum of 20 shows as "X20".
                txtRewardCount.text = "X" + data.itemNum.ToString();
                break;
            case 3:
                bgIcon.gameObject.SetActive(true);
                // For type 3 the template id must resolve in ItemManager.
                GoodsEntity info = ItemManager.instance.GetGoodsEntity(data.itemTplId);
                UIUtil.SetItemSprite(pngReward,bgIcon,stone,info,true);
                txtRewardCount.text = "X" + data.itemNum.ToString();
                break;
        }
    }

}
