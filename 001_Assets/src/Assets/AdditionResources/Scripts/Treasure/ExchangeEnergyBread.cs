/*
 * Popup that offers to buy energy bread with diamonds. It shows the amount per purchase, the
 * price, and a purchase count against the limit, all from the first mine common config entry.
 * _Init resolves widgets, attaches handlers, then fills the labels, in that order because
 * UpdatePanel writes to the resolved labels. Buying sends a request with no body, and closing
 * raises a hide notification.
 */
using UnityEngine;
using Basic.Managers;
using Basic.Net.Protocol;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using Basic.Net;

public class ExchangeEnergyBread : Panel {
    private UILabel _txt_food;
    private UILabel _txt_content;
    private UILabel _txt_diamond;
    private UILabel _txt_title;
    private UISprite _img_arrow;
    private UISprite _img_bg;
    private UISprite _img_food;
    private UISprite _img_diamond;
    private UIButton _btn_buy;
    private UIButton _btn_close;

    /// <summary>
    /// Marks the panel as a masked popup before initialization runs.
    /// </summary>
    protected override void _PreStart() {
        isPopup = true;
        hasMask = true;
    }

    protected override void _Init() {
        _InitReference ();
        _InitListener ();
        UpdatePanel ();
    }

    private void _InitReference() {
        _txt_food = UIUtil.GetChildByName<UILabel> (gameObject, "txt_food");
        _txt_content = UIUtil.GetChildByName<UILabel>(gameObject, "txt_content");
        _txt_diamond = UIUtil.GetChildByName<UILabel>(gameObject, "txt_diamond");
        _txt_title = UIUtil.GetChildByName<UILabel>(gameObject, "txt_title");

        _img_arrow = UIUtil.GetChildByName<UISprite>(gameObject, "img_arrow");
        _img_bg = UIUtil.GetChildByName<UISprite> (gameObject, "img_bg");
        _img_food = UIUtil.GetChildByName<UISprite> (gameObject, "img_food");
        _img_diamond = UIUtil.GetChildByName<UISprite> (gameObject, "img_diamond");

        _btn_buy = UIUtil.GetChildByName<UIButton> (gameObject, "btn_buy");
        _btn_close = UIUtil.GetChildByName<UIButton>(gameObject, "btn_close");
    }

    private void _InitListener() {
        Pool.GetComponent<UIEventListener>(_btn_buy).onClick += _OnClickBtn_buy;
        Pool.GetComponent<UIEventListener>(_btn_close).onClick += _OnClickBtn_close;
    }

    /// <summary>
    /// Public so it can be called again to refresh the purchase count; _Init only fills it once.
    /// </summary>
    public void UpdatePanel() {
        _txt_food.text = TPLManager.instance.mineCommonTplItem[0].earchBuyEnergyNum.ToString();
        _txt_diamond.text = TPLManager.instance.mineCommonTplItem[0].energyPrice.ToString();
        _txt_content.text = string.Format(OTManager.Get("buy_times"
            ,TreasureManager.Instance.meTreasureData.hasBuyTimes.ToString()
            , TPLManager.instance.mineCommonTplItem[0].buyTimesLimit.ToString()));

    }

    private void _OnClickBtn_buy(GameObject go) {
        // When the purchase count has reached the limit, the click does nothing: no request is
        // sent and no message is shown.
        if (TreasureManager.Instance.meTreasureData.hasBuyTimes < TPLManager.instance.mineCommonTplItem[0].buyTimesLimit) {
            ProtocolManager.Send(39007, null);
        }
    }

    private void _OnClickBtn_close(GameObject go) {
        Facade.Instance.SendNotification ("HIDE_EXCHANGEENERGYBREAD");
    }

    /// <summary>
    /// Detaches exactly the two handlers _InitListener attached.
    /// </summary>
    protected override void _Dispose(){
        Pool.GetComponent<UIEventListener>(_btn_buy).onClick -= _OnClickBtn_buy;
        Pool.GetComponent<UIEventListener>(_btn_close).onClick -= _OnClickBtn_close;
    }
}
