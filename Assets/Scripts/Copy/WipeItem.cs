/*
 * UpdateContent sums the exp and coin rewards of one sweep and merges item rewards by item id. It
 * fills a grid of MAX_COLUMN_NUM columns with the merged items, then grows the background by
 * ROW_HEIGHT for each row past the first. Rewards of any other type are ignored.
 */
using System.Collections.Generic;
using UnityEngine;

// One sweep (wipe) of a copy on the sweep result: its title, exp, coins and the items it dropped.
public class WipeItem : MonoBehaviour
{
    /// <summary>
    /// Codes compared with Wipe_reward.type; any other code is skipped.
    /// </summary>
    private const byte REWARD_COIN = 1;
    private const byte REWARD_EXP = 2;
    private const byte REWARD_ITEM = 3;
    private const int MAX_COLUMN_NUM = 5;
    private const int ROW_HEIGHT = 100;

    private Layout_WipeItem _mLayout;
    private int _baseHeight = -1;

    private Layout_WipeItem _layout
    {
        get
        {
            if (_mLayout == null) _mLayout = GetComponent<Layout_WipeItem>();
            return _mLayout;
        }
    }

    public UILabel txtTitle { get { return _layout.txtTitle; } }
    public Phalanx phalanxItem { get { return _layout.phalanxItem; } }
    public UISprite backgroundSprite { get { return _layout.backgroundSprite; } }
    public UILabel txtExp { get { return _layout.txtExp; } }
    public UILabel txtCoin { get { return _layout.txtCoin; } }
    public GameObject goNoRewardNotice { get { return _layout.goNoRewardNotice; } }

    public void UpdateContent(List<NetProtocol.Wipe_reward> rewards, int index)
    {
        // The sweep index is passed as the text parameter of the localized title.
        txtTitle.text = OTManager.Get("copy_wipe_item_title", index.ToString());
        int exp = 0, coin = 0;
        List<NetProtocol.Wipe_reward> items = new List<NetProtocol.Wipe_reward>();
        foreach (NetProtocol.Wipe_reward reward in rewards)
        {
            if (reward.type == REWARD_EXP) exp += reward.count;
            else if (reward.type == REWARD_COIN) coin += reward.count;
            else if (reward.type == REWARD_ITEM)
            {
                NetProtocol.Wipe_reward same = items.Find(r => r.item_id == reward.item_id);
                if (same != null) same.count += reward.count;
                else items.Add(new NetProtocol.Wipe_reward { type = reward.type, item_id = reward.item_id, count = reward.count });
            }
        }
        txtExp.text = exp.ToString();
        txtCoin.text = coin.ToString();
        // Seven items give ceil(7/5) = 2 rows; no items give 0 rows and show the no-reward notice.
        int rows = Mathf.CeilToInt(items.Count / (float)MAX_COLUMN_NUM);
        phalanxItem.Reset(rows, MAX_COLUMN_NUM, items.Count);
        for (int i = 0; i < items.Count; i++)
            phalanxItem.Get<ImageIcon>(i).UpdateContent(items[i].item_id, items[i].count);
        goNoRewardNotice.SetActive(items.Count == 0);
        // The first height read is kept as the base, so a reused item does not grow on each
        // update.
        if (_baseHeight < 0) _baseHeight = backgroundSprite.height;
        // Two rows give base + 100; zero or one row leaves the base height.
        backgroundSprite.height = _baseHeight + Mathf.Max(rows - 1, 0) * ROW_HEIGHT;
    }
}
