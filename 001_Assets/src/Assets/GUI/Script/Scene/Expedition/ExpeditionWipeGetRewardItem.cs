/*
 * Fills one reward card of a sweep result. UpdateContent sizes a grid of icon slots to the reward
 * array, hands each slot its entry through ExpeditonImageIcon, and sets the card title from a
 * localized string that carries the chapter number. The layout component is looked up once and
 * cached, and every public property reads through it.
 */
using UnityEngine;

public class ExpeditionWipeGetRewardItem : MonoBehaviour
{
    private const int CURRENCY_TYPE = 5;
    private Layout_ExpeditionWipeGetRewardItem _mLayout;
    private Layout_ExpeditionWipeGetRewardItem _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_ExpeditionWipeGetRewardItem>();
            }
            return _mLayout;
        }
    }
    public Phalanx phalaxItem
    {
        get
        {
            return _layout.phalanx;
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
    public UILabel txtChapterCount
    {
        get
        {
            return _layout.txtChapterCount;
        }
    }
    public void UpdateContent(NetProtocol.GetExpeditionRewardDown[] data,int index)
    {
        // Rows hold five icons each, so the row count rounds up: 7 rewards give ceil(1.4) = 2
        // rows, and the grid is told to hold exactly 7 items.
        int column = Mathf.CeilToInt(data.Length / 5.0f);

        phalaxItem.Reset(column, 5, data.Length);

        phalaxItem.items.ForEach(item => { item.SetActive(true); });
        for (int i = 0; i < data.Length; i++)
        {
            Debug.LogWarning("奖励物品" + i + "           "+ data[i].itemTplId + "数量" + data[i].itemNum);
            // index is the chapter number the panel passes in, which is already one-based.
            txtChapterCount.text = OTManager.Get("copy_wipe_item_title", index.ToString());
            phalaxItem.Get<ExpeditonImageIcon>(i).UpdateContent(data[i]);
        }
    }
  
}
