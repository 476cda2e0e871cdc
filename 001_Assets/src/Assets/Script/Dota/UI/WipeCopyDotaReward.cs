/*
 * Shows the rewards of a sweep that ran a stage several times. UpdateContent stacks one WipeItem
 * per run, sums the extra rewards of all runs into a single grid, and starts the ShowWipeReward
 * coroutine. That coroutine animates the entries in order, then brings in the grid and completion
 * stamp, shows the close button and finally prompts for pending shop or lottery jumps. All widgets
 * come from a Layout_WipeCopyDotaReward on this object. The panel is reused through the pool, so
 * _Init and _Dispose add and remove the close handler in pairs.
 */
using UnityEngine;
using System.Collections;
using System;

using PureMVC.Patterns;
using System.Collections.Generic;
using Basic.Managers;

/// <summary>
/// 扫荡副本
/// </summary>
public class WipeCopyDotaReward : Panel
{
    /// <summary>
    /// Spacing between stacked entries, also used above the merged-reward container.
    /// </summary>
    private const int BLANK     = 10;
    private const int MAX_COLUMN_NUM = 5;
    private Layout_WipeCopyDotaReward _mLayout;
    private Vector3 _otherContainerPosition;
    private Vector3 _touchSize;
    private Vector3 _touchCenter;

    private Vector3 _phalanxWipeLocalpositionInit;

    private float   _uiScrollViewLocalPosition_Init_Y;
    /// <summary>
    /// Set after the first _Init so later inits can restore what the last animation left shown.
    /// </summary>
    private bool    _initFinish = false;
    /// <summary>
    /// Stays -1 until the first fill stores the sprite's original height. Each later fill sizes
    /// from that stored value.
    /// </summary>
    private int     _otherBackgroundHeightInit = -1;

    /// <summary>
    /// Looked up with GetComponent once and cached. The widget properties below all go through it.
    /// </summary>
    private Layout_WipeCopyDotaReward _layout
    {
        get 
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_WipeCopyDotaReward>();
            }
            return _mLayout;
        }
    }
    public UISprite otherBackgroundSprite
    {
        get
        {
            return _layout.otherBackgroundSprite;
        }
    }
    public Phalanx phalanxWipe
    {
        get { return _layout.phalanxWipe; }
    }
    public Phalanx phalanxItem
    {
        get { return _layout.phalanxItem; }
    }

    public Transform otherContainer
    {
        get { return _layout.otherContainer; }
    }
    public UISprite imgWipeComplete
    {
        get { return _layout.imgWipeComplete; }
    }
    
    public UIButton btnClose
    {
        get { return _layout.btnClose; }
    }    
    public UIScrollView uiScrollView
    {
        get { return _layout.uiScrollView; }
    }    
    public UICenterOnChild uiCenterOnChild
    {
        get { return _layout.uiCenterOnChild; }
    }
    public float showInterval
    {
        get { return _layout.showInterval; }
    }
    
    protected override void _Init()
    {
        // Paired with the removal in _Dispose, so reuse from the pool never stacks duplicate click
        // handlers.
        Pool.GetComponent<UIEventListener>(btnClose).onClick += _OnClickBtnClose;
        uiScrollView.ResetPosition();
        // Skipped on the first init. On reuse it re-enables the container, entries, grid icons and
        // close button, and places the container a fixed 143 units under the last entry.
        if (_initFinish)
        {
            otherContainer.gameObject.SetActive(true);
            phalanxWipe.items.ForEach(item => item.SetActive(true));
            phalanxItem.items.ForEach(item => item.SetActive(true));
            btnClose.gameObject.SetActive(true);
            imgWipeComplete.transform.localScale = Vector3.one;
            if (phalanxWipe.items.Count != 0)
            {
                otherContainer.transform.localPosition =
                new Vector3()
                {
                    y = phalanxWipe.items[phalanxWipe.items.Count - 1].transform.localPosition.y - 143,
                    z = phalanxWipe.items[phalanxWipe.items.Count - 1].transform.localPosition.z
                };
            }
        }
        _initFinish = true;
        
    }

    /// <summary>
    /// Signals BOOK_UPDATE, hides each entry's no-reward notice before reuse, and recycles the
    /// whole panel into the pool.
    /// </summary>
    void _OnClickBtnClose(GameObject go)
    {
        SendNotification(BookNotes.BOOK_UPDATE);
        for (int i = 0; i < phalanxWipe.items.Count; i++)
        {
            Pool.GetComponent<WipeItem>(phalanxWipe.items[i]).goNoRewardNotice.SetActive(false);
        }
        Pool.Recycle(gameObject);
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(btnClose).onClick -= _OnClickBtnClose;
        uiScrollView.ResetPosition();
        base._Dispose();
    }

    /// <summary>
    /// Expects one record per run. The close button is hidden here and shown again near the end of
    /// ShowWipeReward.
    /// </summary>
    public void UpdateContent(NetProtocol.Wipe_copyDown[] data)
    {
        btnClose.gameObject.SetActive(false);
        int i = 0;
        List<NetProtocol.Wipe_other_reward> otherRewards = new List<NetProtocol.Wipe_other_reward>();
        // Resets to data.Length rows in one column, then hides them all for the staged reveal.
        phalanxWipe.Reset(data.Length, 1, data.Length);
        phalanxWipe.items.ForEach(item => item.SetActive(false));
        for (i = 0; i < data.Length; i++)
        {
            // Rewards with the same item_id and type are summed. Amounts 4 and 1 of one item
            // across two runs give one entry of 5.
            foreach (var rewward in data[i].wipe_other_reward)
            {
                NetProtocol.Wipe_other_reward wipe_other_reward = otherRewards.Find(o => o.item_id == rewward.item_id && o.type == rewward.type);
                if (wipe_other_reward != null) { wipe_other_reward.count += rewward.count; }
                else otherRewards.Add(rewward);
            }
            WipeItem wipeItem = phalanxWipe.Get<WipeItem>(i);
            wipeItem.UpdateContent(new List<NetProtocol.Wipe_reward>(data[i].wipe_reward), i + 1);
            // Entries after the first are placed below their predecessor by its background height
            // plus BLANK. With the predecessor at y -130 and height 80, this entry goes to y -220.
            if (i > 0)
            {
                WipeItem lastItem = phalanxWipe.Get<WipeItem>(i - 1);
                wipeItem.transform.localPosition =
                new Vector3()
                {
                    x = wipeItem.transform.localPosition.x,
                    y = lastItem.transform.localPosition.y - lastItem.backgroundSprite.height - BLANK,
                    z = wipeItem.transform.localPosition.z
                };
            }
        }
        otherContainer.gameObject.SetActive(false);
        // Rows equal the merged count divided by 5, rounded up. Eleven rewards need 3 rows of 5
        // columns.
        phalanxItem.Reset(Mathf.CeilToInt(otherRewards.Count / 5f), MAX_COLUMN_NUM, otherRewards.Count);
        if (_otherBackgroundHeightInit < 0) _otherBackgroundHeightInit = otherBackgroundSprite.height;
        // Grows the background 100 per extra row. Eleven rewards, or 3 rows, add 200 to the stored
        // height, and zero rewards leave it 100 below that height.
        otherBackgroundSprite.height = _otherBackgroundHeightInit + (Mathf.CeilToInt(otherRewards.Count / 5f) - 1) * 100;
        for (i = 0; i < otherRewards.Count; i++)
        {
            phalanxItem.Get<ImageIcon>(i).UpdateContent(otherRewards[i].item_id, otherRewards[i].count);
        }
        StartCoroutine(ShowWipeReward());
    }

    /// <summary>
    /// Waits 0.1 s, then scales in each entry over 0.4 s. Passes after the first wait 0.4 s and
    /// center the scroll view on the new entry. Every pass then waits another 0.4 s, so the first
    /// entry costs 0.4 s and each later one 0.8 s.
    /// </summary>
    IEnumerator ShowWipeReward()
    {
        for (int i = 0; i < phalanxWipe.items.Count; i++)
        {
            phalanxWipe.items[i].SetActive(false);
        }
        yield return new WaitForSeconds(0.1f);
        for (int i = 0; i < phalanxWipe.items.Count; i++)
        {
            phalanxWipe.items[i].SetActive(true);
            phalanxWipe.items[i].transform.localScale = Vector3.one * 0.001f;
            iTween.ScaleTo(phalanxWipe.items[i].gameObject, Vector3.one, 0.4f);
            if (i != 0) yield return new WaitForSeconds(0.4f);
            if (i >= 1)
            {
                uiCenterOnChild.enabled = true;
                uiCenterOnChild.CenterOnCustom(phalanxWipe.items[i].transform, 0.52f);
            }
            yield return new WaitForSeconds(0.4f);
            if (i + 1 < phalanxWipe.items.Count)
            {
                phalanxWipe.items[i + 1].transform.localScale = Vector3.one * 0.001f;
                iTween.ScaleTo(phalanxWipe.items[i + 1].gameObject, Vector3.one,0.4f);
            }
        }
        otherContainer.gameObject.SetActive(true);
        // Moved under phalanxWipe so the position computed from the last entry's local coordinates
        // applies in the same space.
        otherContainer.transform.parent = phalanxWipe.transform;
        otherContainer.transform.localScale = Vector3.one*0.001f;
        iTween.ScaleTo(otherContainer.gameObject, Vector3.one, 0.4f);
        if (phalanxWipe.items.Count != 0)
        {
            otherContainer.transform.localPosition =
            new Vector3()
            {
                x = otherContainer.transform.localPosition.x,
                y = phalanxWipe.items[phalanxWipe.items.Count - 1].transform.localPosition.y -
                 Pool.GetComponent<WipeItem>(phalanxWipe.items[phalanxWipe.items.Count - 1]).backgroundSprite.height - BLANK,
                z = phalanxWipe.items[phalanxWipe.items.Count - 1].transform.localPosition.z
            };

        }
        imgWipeComplete.transform.localScale = Vector3.one * 3f;
        iTween.ScaleTo(imgWipeComplete.gameObject, Vector3.one, 0.4f);
        // Centering is released after the last entry, and the close button is shown before the
        // final one-second wait.
        uiCenterOnChild.enabled = false;
        btnClose.gameObject.SetActive(true);
        yield return new WaitForSeconds(1f);
        uiScrollView.restrictWithinPanel = true;

        // 展示商店
        if (MysteryShopTimeManager.Instance.FindMysteryShop)
        {
            MysteryShopTimeManager.Instance.FindMysteryShop = false;
            Pool.GetUI<Alert>("GUI_Alert", true).SetAlertInfo(OTManager.Get("copy_whether_go_to_mysteryshop"),
                () => { SendNotification(ShopNotes.SHOW_SHOP_BY_JUMP, ShopCommodity.ShopType.range); }, null);
        }
        if (MysteryShopTimeManager.Instance.FindBlackShop)
        {
            MysteryShopTimeManager.Instance.FindBlackShop = false;
            Pool.GetUI<Alert>("GUI_Alert", true).SetAlertInfo(OTManager.Get("activity_whether_go_to_blackshop"),
                () => { SendNotification(ShopNotes.SHOW_SHOP_BY_JUMP, ShopCommodity.ShopType.dota); }, null);
        }

        if (MysteryShopTimeManager.Instance.FindInterstellarLottery)
        {
            MysteryShopTimeManager.Instance.FindInterstellarLottery = false;
            Pool.GetUI<Alert>("GUI_Alert", true).SetAlertInfo(OTManager.Get("activity_whether_go_to_interstellar"),
                () => { SendNotification(LotteryNotes.SHOW_INTERSTELLAR_LOTTERY); }, null);
        }
    }
}
