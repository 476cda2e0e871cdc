/*
 * Draws one cell of the shop goods grid from a server commodity record. It also opens the goods
 * tip panel when clicked, or has the shop keeper report a sell-out. Setting `ItemData` triggers a
 * full redraw: name and count, icon, sold-out overlays, price after any discount, currency icon
 * with red text when the player can't afford it, and a background chosen by shop type. `shopType`
 * and `parent` are read during the redraw and the click, so they should be assigned before
 * `ItemData` and before any click.
 */
using UnityEngine;
using Basic.Managers;
using PureMVC.Patterns;

public class CommodityItem : MonoBehaviour {
    private Layout_CommodityItem _mLayout;
    private UILabel _txtSoldOut;
    private NetProtocol.ShopCommodityItem shopCommodity;

    private ShopPanel _parent;
    private ShopCommodity.ShopType _shopType;

    /// <summary>
    /// Sprite and tint pairs used by `_UpdateItemBG`: the first of each pair is for the BLACK shop
    /// type, the second for every other type.
    /// </summary>
    public static string ITEM_BG1 = "bk_cz_diban";
    public static string ITEM_BG2 = "bk_diban_2";
    public static Color ARROW_COLOR1 = new Color(0.655f, 0.604f, 0.553f, 1f);
    public static Color ARROW_COLOR2 = new Color(0.776f, 0.537f, 0.11f, 0.443f);
    public static Color JIANBIAN_COLOR1 = new Color(0.435f, 0.196f, 0.196f, 0.086f);
    public static Color JIANBIAN_COLOR2 = new Color(1.0f, 0.71f, 0, 0.208f);

    /// <summary>
    /// Fetches the layout component on first access and caches it.
    /// </summary>
    private Layout_CommodityItem _layout {
        get {
            if (_mLayout == null) {
                _mLayout = this.GetComponent<Layout_CommodityItem>();
            }
            return _mLayout;
        }
    }

    public UISprite bgIcon {
        get {
            return _layout.bgIcon;
        }
    }

    public UISprite stoneIcon {
        get {
            return _layout.stoneIcon;
        }
    }

    public UILabel commodityName {
        get {
            return _layout.commodityName;
        }
    }

    public UISprite commodityIcon {
        get {
            return _layout.commodityIcon;
        }
    }

    public UISprite markIcon {
        get {
            return _layout.markIcon;
        }
    }

    public UILabel commodityIntro {
        get {
            return _layout.commodityIntro;
        }
    }

    public UILabel price {
        get {
            return _layout.price;
        }
    }

    public UISprite SellOf {
        get {
            return _layout.SellOf;
        }
    }

    public UISprite Icon {
        get {
            return _layout.Icon;
        }
    }

    public UISprite currencyIcon {
        get {
            return _layout.currencyIcon;
        }
    }

    public UILabel goodsNum {
        get {
            return _layout.goodsNum;
        }
    }

    public GameObject TipShowBtn {
        get {
            return _layout.TipShowBtn;
        }
    }

    public UISprite sellBG {
        get {
            return _layout.sellBG;
        }
    }

    public UISprite itemBG {
        get {
            return _layout.itemBG;
        }
    }

    public UISprite leftArrow {
        get {
            return _layout.leftArrow;
        }
    }

    public UISprite rightArrow {
        get {
            return _layout.rightArrow;
        }
    }

    public UISprite jianban {
        get {
            return _layout.jianban;
        }
    }

    /// <summary>
    /// Write-only: each assignment redraws the whole cell immediately.
    /// </summary>
    public NetProtocol.ShopCommodityItem ItemData {
        set {
            shopCommodity = value;
            _UpdateContent();
        }
    }

    public ShopPanel parent {
        get {
            return this._parent;
        }
        set {
            this._parent = value;
        }
    }

    public ShopCommodity.ShopType shopType {
        get {
            return this._shopType;
        }
        set {
            this._shopType = value;
        }
    }

    /// <summary>
    /// The sold-out label is found by child name rather than through the layout, and only if it is
    /// not already set.
    /// </summary>
    void Awake() {
        if (null == this._txtSoldOut) {
            this._txtSoldOut = UIUtil.GetChildByName<UILabel>(this.gameObject, "txtSoldOut", true);
        }
        Pool.GetComponent<UIEventListener>(TipShowBtn).onClick += this._OnClickBtnShowTip;
        Pool.GetComponent<UIEventListener>(TipShowBtn).onPress += this._OnPress;
    }

    /// <summary>
    /// Shrinks the cell to 95% while the press is held and restores full size on release, as a
    /// press feedback.
    /// </summary>
    void _OnPress(GameObject go, bool state) {
        if (state) {
            this.transform.localScale = new Vector3(0.95f, 0.95f, 0.95f);
        } else {
            this.transform.localScale = Vector3.one;
        }
    }

    void Destroy() {
        Pool.GetComponent<UIEventListener>(TipShowBtn).onClick -= _OnClickBtnShowTip;
        Pool.GetComponent<UIEventListener>(TipShowBtn).onPress -= _OnPress;
    }

    /// <summary>
    /// The template from `ShopGoodsManager` supplies the static data (name, goods type, flag,
    /// currency). The server record supplies the count and the base cost.
    /// </summary>
    private void _UpdateContent() {
        ShopCommodity tpl = ShopGoodsManager.instance.GetCommodityById(shopCommodity.commodityId);
        // The "xN" count suffix appears only for stacks above 1; a single item or a sold-out item
        // shows no count.
        if (shopCommodity.count > 1) {
            this.goodsNum.text = "x" + shopCommodity.count.ToString();
            this.commodityName.text = tpl.commodity_name;
        }
        else {
            this.goodsNum.text = string.Empty;
            this.commodityName.text = tpl.commodity_name;
        }

        UIUtil.SetItemSprite(Icon, bgIcon, stoneIcon, ItemManager.instance.GetGoodsEntity(tpl.type_id), false);

        if(commodityIntro!=null)
        commodityIntro.text = ItemManager.instance.GetGoodsEntity(tpl.type_id).desc1;
        // A count of 0 or less counts as sold out: the sell background, the sold-out sprite and
        // the localized sold-out label are all shown.
        if (shopCommodity.count >= 1) {
            this.SellOf.gameObject.SetActive(false);
            _txtSoldOut.gameObject.SetActive(false);
            sellBG.gameObject.SetActive(false);
        }
        else {
            
            sellBG.gameObject.SetActive(true);
            this.SellOf.gameObject.SetActive(true);
            _txtSoldOut.gameObject.SetActive(true);
            _txtSoldOut.text = OTManager.Get("shop_sold_out");
        }
        
        ShopCommodity commodity = ShopGoodsManager.instance.GetCommodityById(shopCommodity.commodityId);
        // `cost` starts as the server price and may be replaced by the discounted value below. The
        // affordability checks in the currency switch compare against this final value.
        int cost = shopCommodity.cost;
        this.price.text = cost.ToString();
        switch (tpl.commidity_flag) {
            //无标记
            case 0: {
                    this.markIcon.gameObject.SetActive(false);
                }
                break;
            //打折
            case 1: {
                    this.markIcon.spriteName = "discountA";
                    this.markIcon.gameObject.SetActive(true);

                    // The discount is a percentage of the full price, and the result is truncated
                    // by the int cast. For example, 250 at 80 gives 200, and 199 at 85 gives 169.
                    cost = (int)(cost * (commodity.discount / 100f ));
                    this.price.text = cost.ToString();
                }
                break;
            //首充
            case 2: {
                    // Flags 2 and 3 only clear the sprite name; the mark icon's active state is
                    // left as the cell last had it.
                    this.markIcon.spriteName = string.Empty;
                }
                break;
            //VIP
            case 3: {
                    this.markIcon.spriteName = string.Empty;
                }
                break;
            default:
            break;
        }
        
        
        // Each currency type chooses an icon and the player balance to compare. When the balance
        // is below the cost, the price is wrapped in NGUI colour markup so it shows red. Unlisted
        // types leave the icon and text as they were.
        switch (tpl.currency_type) {
            case 1: {
                    currencyIcon.spriteName = "pt_jinbi";
                    if (PlayerManager.me.playerCoin < cost) {
                        price.text = "[FF0000]" + cost + "[-]";
                    }
                }
                break;
            case 2: {
                    currencyIcon.spriteName = "pt_zuanshi";
                    if (PlayerManager.me.playerDiamond < cost) {
                        price.text = "[FF0000]" + cost + "[-]";
                    }
                }
                break;
            case 5: {
                    currencyIcon.spriteName = "pt_jingjibi";
                    if (PlayerManager.me.playerPVPPoints < cost) {
                        price.text = "[FF0000]" + cost + "[-]";
                    }
                }
                break;
            case 3: {
                    currencyIcon.spriteName = "pt_gonghuibi";
                    if (PlayerManager.me.playerContribute < cost) {
                        price.text = "[FF0000]" + cost + "[-]";
                    }
                }
                break;
            case 4: {
                    currencyIcon.spriteName = "pt_yuanzhengbi";
                    if (PlayerManager.me.playerExpeditionPoints < cost) {
                        price.text = "[FF0000]" + cost + "[-]";
                    }
                }
                break;
            default:
                break;
        }

        this._UpdateItemBG();
    }


    private void _OnClickBtnShowTip(GameObject go) {
        // A sold-out cell makes the parent shop play its sell-out line instead of opening the tips
        // panel, so `parent` must be set for such cells.
        if (shopCommodity.count <= 0) {
            parent.ShowBossSpeaking(ShopBossSpeakManager.SpeakType.SELL_OUT);
            return;
        }
        Facade.Instance.SendNotification("SHOW_SHOP_GOODS_TIPS_PANEL", shopCommodity);
    }

    /// <summary>
    /// Reads `shopType` at redraw time, so changing `shopType` later has no visual effect until
    /// `ItemData` is assigned again.
    /// </summary>
    private void _UpdateItemBG() {

        if (this.shopType == ShopCommodity.ShopType.BLACK) {
            this.itemBG.spriteName = ITEM_BG1;
            this.leftArrow.color = ARROW_COLOR1;
            this.rightArrow.color = ARROW_COLOR1;
            this.jianban.color = JIANBIAN_COLOR1;
        }
        else {
            this.itemBG.spriteName = ITEM_BG2;
            this.leftArrow.color = ARROW_COLOR2;
            this.rightArrow.color = ARROW_COLOR2;
            this.jianban.color = JIANBIAN_COLOR2;
        }

    }




}
