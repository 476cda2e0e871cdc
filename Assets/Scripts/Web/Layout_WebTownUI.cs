/*
 * Serialized references for the web town screen: menu buttons with their goShow objects, sound and
 * settings buttons, chat and bottom areas, and activity, recharge, noble, yellow VIP and Qzone
 * entries. It extends Layout_Panel, not Layout_TownUIBase, so it shares no fields with
 * Layout_TownUI.
 */
using UnityEngine;

public class Layout_WebTownUI : Layout_Panel
{
    public UISprite m_spSound;
    public UIButton btnHero;
    public UIButton btnBackPack;
    public UIButton btnActivity;
    public UIButton btnMail;
    public UIButton btnTask;
    public GameObject goShowActivity;
    public GameObject goShowHero;
    public GameObject goShowTask;
    public GameObject goShowSign;
    public UIButton btnSound;
    public UIButton btnSystemSeting;
    public GameObject bottom;
    public GameObject chat;
    public GameObject activityShow;
    public UIButton btnRecommondHero;
    public UIButton btnSevenDayActivity;
    public UIButton firstRechargeBtn;
    public GameObject firstRechargeFx;
    public UIButton btnSpecialActivity;
    public UIButton btnCharge;
    public UISprite sevenActivityShow;
    public GameObject shineShow;
    /// <summary>
    /// The five erWeiMa fields are one group: a shown object, an effect object and three buttons
    /// (erWeiMaBtn, the close button and the mask).
    /// </summary>
    public GameObject faceBook;
    public GameObject erWeiMaShow;
    public UIButton erWeiMaBtn;
    public GameObject erWeiMaFx;
    public UIButton erWeiMaCloseBtn;
    public UIButton erWeiMaMask;
    public UIButton btnNobleEntry;
    public UIButton btnYellowVipLevel;
    public UIButton btnQzoneInvite;
    public UIButton btnLimitedTime;
    public GameObject LimitedRedPoint;
}
