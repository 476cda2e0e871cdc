/*
 * Drives the backpack window and its popups: tips, sell, hero choice, use, source and box lottery
 * panels. Each show note takes a panel from the pool, usually caching it in a field so a repeat
 * note reuses it. Each hide note closes or recycles the panel and clears the field. Bodies carry a
 * goods entry, a boxed int id or an int pair, and each must match the type its case casts to.
 */
using Basic.Managers;
using NetProtocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class BackPackMediator : Mediator {

    public static string NAME = "BackPackMediator";

    /// <summary>
    /// Null while the window is closed; _MoveTipsPanel reads this panel's position, so the tips
    /// popup should only open while the backpack is shown.
    /// </summary>
    private BackpackPanel _backpackPanel;

    /// <summary>
    /// The details popup opened by a slot click; the field below holds the preview variant built in
    /// _ShowGoodsDetailsPreviewPanel.
    /// </summary>
    private GoodsTipsPanel _tipsPanel;
    private GoodsTipsPanel _tipsPreviewPanel;

    private SellGoodsPanel _sellGoodsPanel;

    private HeroChosePanel _heroChosePanel;

    private PathPanel _pathPanel;

    private GoodsFromPanel _goodsFromPanel;

    private BoxLotteryPanel _boxLotteryPanel;

    private UnityEngine.GameObject goodsTip;
    private UnityEngine.GameObject goodsPreviewTip;

    public BackPackMediator() : base(NAME) {

    }

    public override void OnRegister() {
    }

    public override void OnRemove() {

        // Only the box lottery reference is dropped on removal; the other cached panels are left
        // as they are.
        _boxLotteryPanel = null;
    }

    public override System.Collections.Generic.IList<string> ListNotificationInterests() {
        var notes = new System.Collections.Generic.List<string>();

        notes.Add("SHOW_BACKPACK");
        notes.Add("HIDE_BACKPACK");

        notes.Add("BACKPACK_UPDATE");
        notes.Add("BACKPACK_CLICKED_SLOT");
        notes.Add("BACKPACK_SHOW_GOODS_DETAILS_PREVIEW_PANEL");
        notes.Add("BACKPACK_HIDE_GOODS_DETAILS_PREVIEW_PANEL");

        notes.Add("pre_sell_goods");
        notes.Add("SELL_GOODS_SUCCESS");
        notes.Add("CLOSE_SELL_GOODS_PANEL");

        notes.Add("BACKPACK_HIDE_GOODS_TIPS_PANEL");

        notes.Add("BACKPACK_SHOW_USE_PANEL");
        notes.Add("BACKPACK_SHOW_CHOSE_HERO_PANEL");
 		notes.Add("BACKPACK_HIDE_CHOSE_HERO_PANEL");

        notes.Add("SHOW_GOODS_FROM_PANEL");

        notes.Add("BACKPACK_SHOW_GOODS_DETAILS_PANEL");
        notes.Add("HIDE_HERO_SOULSTONE_SOURCE");

        notes.Add("SHOW_BOX_LOTTERY_PANEL");
        notes.Add("HIDE_BOX_LOTTERY_PANEL");
        notes.Add("UPDATE_BOX_LOTTERY_PANEL");
        notes.Add("SHOW_BOX_LOTTERY_STATE");

        return notes;
    }

    public override void HandleNotification(INotification notification) {
        switch (notification.Name) {
            case "SHOW_BACKPACK":
                _ShowBackpack();
                break;
            case "pre_sell_goods":
                // The body is an int array where index 0 is the goods id and index 1 the get time,
                // for example {1001, 5}.
                _ShowSellGoodsPanel((int[])notification.Body);
                break;
            case "SELL_GOODS_SUCCESS":
                // The sell result is passed but does not change how the panel closes;
                // CLOSE_SELL_GOODS_PANEL takes the same path.
                _HideSellGoodsPanel(notification.Body as SellResult);
                break;
            case "CLOSE_SELL_GOODS_PANEL":
                _HideSellGoodsPanel();
                break;
            case "HIDE_BACKPACK":
                // The tips popup is recycled along with the window, and _backpackPanel is cleared
                // even when it was already null.
                if (_backpackPanel != null) {

                    Pool.Recycle(_backpackPanel.gameObject);
                }

                if (_tipsPanel != null) {
                    Pool.Recycle(_tipsPanel.gameObject);
                    _tipsPanel = null;
                }
                _backpackPanel = null;
                break;
            case "BACKPACK_UPDATE":
                // Both the window and an open tips popup refresh, so a popup that shows changed
                // goods stays current.
                if (_backpackPanel != null) {
                    Log.Debug("Backpack updated");
                    _backpackPanel.UpdateContent();
                }
                if (_tipsPanel != null) {
                    _tipsPanel.UpdateContent();
                }
                break;
            case "BACKPACK_CLICKED_SLOT"://显示物品弹窗
                _ShowTipsPanel(notification.Body as ItemGoods);
                break;
            case "BACKPACK_HIDE_GOODS_TIPS_PANEL":
                _HideTipsPanel();
                break;
            case "BACKPACK_SHOW_CHOSE_HERO_PANEL":
                // These cases unbox the body, so it must be a boxed int; any other type throws
                // InvalidCastException.
                _ShowChoseHeroPanel((int)notification.Body);
                break;
            case "BACKPACK_HIDE_CHOSE_HERO_PANEL":
                _HideChoseHeroPanel();
                break;
            case "BACKPACK_SHOW_USE_PANEL":
                _ShowGoodsUsePanel((int)notification.Body);
                break;
            case "SHOW_GOODS_FROM_PANEL":
                _ShowGoodsFromPanel((int)notification.Body);
                break;
            // Preview show and hide notes are accepted here but take no action.
            case "BACKPACK_SHOW_GOODS_DETAILS_PREVIEW_PANEL":
                break;
            case "BACKPACK_HIDE_GOODS_DETAILS_PREVIEW_PANEL":
                break;
            case "BACKPACK_SHOW_GOODS_DETAILS_PANEL":
                _ShowGoodsDetailsPanel((int)notification.Body);
                break;
            case "HIDE_HERO_SOULSTONE_SOURCE":
                _HideGoodsFromPanel();
                break;

            case "SHOW_BOX_LOTTERY_PANEL":
                // Only the first SHOW creates the panel; UPDATE and STATE notes are ignored until
                // it exists.
                if (_boxLotteryPanel == null) {
                    _boxLotteryPanel = Pool.GetUI<BoxLotteryPanel>("GUI_BoxLotteryPanel");
                }
                break;

            case "HIDE_BOX_LOTTERY_PANEL":
                if (_boxLotteryPanel != null) {
                    Pool.Recycle(_boxLotteryPanel.gameObject);
                    _boxLotteryPanel = null;
                }
                break;

            case "UPDATE_BOX_LOTTERY_PANEL":
                if (_boxLotteryPanel != null) {
                    _boxLotteryPanel.UpdateBoxLotteryPanel();
                }
                break;

            case "SHOW_BOX_LOTTERY_STATE":
                if (_boxLotteryPanel != null) {
                    _boxLotteryPanel.StartSpine();
                }
                break;

            default:
                break;
        }
    }

    private void _ShowGoodsDetailsPanel(int goodsId) {
        // Not cached: each call takes another details panel from the pool.
        GoodsDetailsDescriptionPanel panel = Pool.GetUI<GoodsDetailsDescriptionPanel>("GUI_GoodsDetailDescription", true);
        panel.goodsEntity = ItemManager.instance.GetGoodsEntity(goodsId);
     }

    private void _HideGoodsDetailsPreviewPanel(ItemGoods item) {

        if (_tipsPreviewPanel != null) {
            Pool.Recycle(_tipsPreviewPanel.gameObject);
        }
    }

    private void _ShowGoodsDetailsPreviewPanel(ItemGoods item) {

        if ((_tipsPanel == null) && (_tipsPreviewPanel == null)) {
            // Example: on a 1280-wide screen with the mouse at x 500, 500 <= 640 picks this branch
            // and an x of 160; a cursor in the right half gives -160.
            if (Input.mousePosition.x <= Screen.width * 0.5f) {
                var ui = Pool.GetUI<GoodsTipsPanel>("WEB_GoodsDetailsPreviewPanel", true);
                ui.goTweenPosition.GetComponent<TweenPosition>().from.x = 160f;
                ui.goTweenPosition.GetComponent<TweenPosition>().to.x = 160f;
                _tipsPreviewPanel = ui;
            } else {
                var ui = Pool.GetUI<GoodsTipsPanel>("WEB_GoodsDetailsPreviewPanel", true);
                ui.goTweenPosition.GetComponent<TweenPosition>().from.x = -160f;
                ui.goTweenPosition.GetComponent<TweenPosition>().to.x = -160f;
                _tipsPreviewPanel = ui;
            }
            _MoveTipsPanel();

            _tipsPreviewPanel.getTime = item.getTime;
            _tipsPreviewPanel.goodsId = item.goodsId;
        }

    }

    private void _ShowGoodsFromPanel(int goodsId) {
        if (_goodsFromPanel == null) {
            // UpdateContent runs only when the panel is created; a repeat note while it is open
            // keeps the first goods id.
            _goodsFromPanel = Pool.GetUI<GoodsFromPanel>("GUI_AFromGoods", true);
            _goodsFromPanel.UpdateContent(goodsId);
        }
    }

    private void _HideGoodsFromPanel() {
        if (_goodsFromPanel != null) {
            _goodsFromPanel.ToClosePanel();
            _goodsFromPanel = null;
        }
    }

     private void _ShowBackpack() {
        if (_backpackPanel == null) {
            var go = Pool.GetUI("GUI_BackPack");
            _backpackPanel = go.GetComponent<BackpackPanel>();
        }
    }

    private void _ShowTipsPanel(ItemGoods item) {
        if (_tipsPanel == null) {
            _tipsPanel = Pool.GetUI<GoodsTipsPanel>("GUI_GoodsDetailsPanel", true);
            // The position is set once, on creation; later clicks reuse the popup where it is and
            // only replace the goods values below.
            _MoveTipsPanel();
        }

        _tipsPanel.getTime = item.getTime;
        _tipsPanel.goodsId = item.goodsId;
    }

    private void _MoveTipsPanel() {
        if (_tipsPanel != null) {
            var pos = _tipsPanel.transform.localPosition;
            // x is fixed at -500 and y is copied from the backpack window, so the popup sits at
            // the window's height; z is kept.
            _tipsPanel.transform.localPosition = new UnityEngine.Vector3(-500f, _backpackPanel.transform.localPosition.y, pos.z);
        }
    }

    private void _HideTipsPanel() {
        if (_tipsPanel != null) {
            _tipsPanel.ToClosePanel();
            _tipsPanel = null;
        }
    }

    private void _ShowSellGoodsPanel(int[] goodsId) {
        if (_sellGoodsPanel == null) {
            _sellGoodsPanel = Pool.GetUI<SellGoodsPanel>("GUI_SellGoodsPanel", true);
        }

        _sellGoodsPanel.getTime = goodsId[1];
        _sellGoodsPanel.GoodsId = goodsId[0];
    }

    private void _HideSellGoodsPanel(SellResult down = null) {
        if (_sellGoodsPanel != null) {
            _sellGoodsPanel.ToClosePanel();
            _sellGoodsPanel = null;
        }
    }

    private void _ShowChoseHeroPanel(int goodsId) {
        if (_heroChosePanel == null) {
            _heroChosePanel = Pool.GetUI<HeroChosePanel>("GUI_ChooseHeroPanel", true);
        }

        // Unlike the goods source panel, this one is refreshed on every note, even when it is
        // already open.
        _heroChosePanel.UpdateContent(goodsId);
    }

    private void _HideChoseHeroPanel() {
        if (_heroChosePanel != null) {
            _heroChosePanel.ToClosePanel();
            _heroChosePanel = null;
        }
    }

    private void _ShowGoodsUsePanel(int boxId) {
        // Like the details panel, this one is not cached, so nothing in this mediator closes it.
        UseGoodsPanel panel = Pool.GetUI<UseGoodsPanel>("GUI_UseGoodsPanel", true);

        panel.BoxId = boxId;
    }
}
