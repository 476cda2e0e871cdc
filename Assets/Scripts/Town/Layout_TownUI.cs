/*
 * Inherits every field of Layout_TownUIBase (player info, sign-in, VIP, mail, month card) and adds
 * references for the activity, flash card, chat, lottery, first recharge, seven-day and
 * limited-time entries. It has no methods.
 */
using UnityEngine;

public class Layout_TownUI : Layout_TownUIBase
{
    public GameObject shineShow;
    public UISprite showSignIn;
    public UIButton btnFlashCard;
    public UIButton btnShowRightTownBar;
    public UISprite activityShow;
    public UISprite sevenActivityShow;
    public UISprite flashCardShow;
    public GameObject hideButton;
    public UISprite downGift;
    public UIButton btnChat;
    public GameObject goRight;
    public UISprite mainShow;
    public UIButton btnSpecialActivity;
    public UIButton btnSuperLottery;
    public UIButton firstRechargeBtn;
    public GameObject firstRechargeFx;
    public UIButton recommondHero;
    public UIButton btnSevenDayActivity;
    public UIButton btnLimitedTime;
    public GameObject LimitedRedPoint;
}
