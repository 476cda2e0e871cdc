/*
 * Drives one card of the lottery screen. UpdateItemData receives one or two goods templates, and
 * from them it fills the labels, icons, hero slots and button skins. After that, Update refreshes
 * the free-draw countdown text about twice a second. Awake caches child widgets by name and hooks
 * up the buttons. The details and back buttons tween the content between an upper summary panel
 * and a lower purchase panel. A buy click picks goods entry 0 or 1, checks the VIP level and the
 * player's currency, and sends BUY_LOTTERY_GOODS with that entry's id. UpdateItemData must run
 * first, because Update, UpdateTime and the buy handler all read the arrays it builds.
 */
using Basic.Managers;

using PureMVC.Interfaces;
using PureMVC.Patterns;

using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class LotteryNewItem : MonoBehaviour
{
    /// <summary>
    /// Sprite names that _SetButtonSprite and the type switch in UpdateItemData apply; each lottery
    /// type pairs a normal name with a second name used for the pressed state or the second
    /// background.
    /// </summary>
    private const string BTN_COIN = "an_lv_1";
    private const string BTN_DIAMOND = "an_lan_1";
    private const string BTN_SOUL = "an_zong_1";
    private const string BTN_COIN_2 = "an_lv_2";
    private const string BTN_DIAMOND_2 = "an_lan_2";
    private const string BTN_SOUL_2 = "an_zong_2";
    private const string BG_COIN_2 = "jisi_bG_lv2";
    private const string BG_DIAMOND_2 = "jisi_bG_lan2";
    private const string BG_SOUL_2 = "jisi_bG_cheng2";
    /// <summary>
    /// The three intro background names hold the same value, so every lottery type shows the same
    /// intro background.
    /// </summary>
    private const string BG_INTRO_COIN = "BG18";
    private const string BG_INTRO_DIAMOND = "BG18";
    private const string BG_INTRO_SOUL = "BG18";
    /// <summary>
    /// Name of an optional child; Awake does not require it, and every later use tests _backlight
    /// before touching it.
    /// </summary>
    private const string BACKLIGHT = "Backlight";


    #region --VAR / FUNC--

    /// <summary>
    /// Upper and lower halves of the card; exactly one of them is switched active by the details
    /// and back handlers.
    /// </summary>
    private GameObject _objUpper;
    private GameObject _objLower;
    private GameObject _objContent;
    private GameObject _objSoul;

    /// <summary>
    /// Looked up on the same objUpper child as _objUpper; UpdateItemData resizes it and writes hero
    /// ids into its items.
    /// </summary>
    private PhalanxBox _phaHeros;

    private UISprite _imgBG2;
    private UISprite _imgGoodsIcon;
    private UISprite _imgGoodsFrame;
    private UISprite _imgRedDotUp;
    private UISprite _imgMoneryIconUp;
    private UILabel _txtMoneryNumUp;
    private UILabel _txtIntro;
    private UILabel _txtTimeUp;
    private UILabel _txtBuyInfo;

    private UIButton _btnDetails;
    private UIButton _btnHeroIconBg;
    private UIButton _btnOther;

    private UISprite _imgMoneryIconLow01;
    private UISprite _imgMoneryIconLow02;
    private UISprite _imgRedDotLow;
    private UISprite _imgIntroBg01;
    private UISprite _imgIntroBg02;

    private UILabel _txtLotteryInfo01;
    private UILabel _txtLotteryInfo02;
    private UILabel _txtMoneryNumLow01;
    private UILabel _txtMoneryNumLow02;
    private UILabel _txtLotteryDiscount;

    private UIButton _btnBack;
    private UIButton _btnBuy01;
    private UIButton _btnBuy02;

    private Transform _backlight;

    /// <summary>
    /// Seconds used both for the content tween and for the delay before _hidePortion deactivates a
    /// panel.
    /// </summary>
    private float _fDuration = .2f;
    private Transform _transformCache;
    /// <summary>
    /// Target of the content tween when details opens: 500 units above the content's local origin.
    /// </summary>
    private Vector3 _vec3UpperPosition = new Vector3(0, 500f, 0);
    /// <summary>
    /// Hero views filled only by _UpdateItemData_Special for the BuySoul lottery.
    /// </summary>
    private LotteryHero _weeklyHero;
    private List<LotteryHero> _dailyHeros = new List<LotteryHero>();

    private bool _isUpper = true;
    /// <summary>
    /// Panel that the pending _hidePortion coroutine deactivates; it is overwritten on every
    /// details or back click.
    /// </summary>
    private GameObject _goHiding;

    /// <summary>
    /// Content position that the back button tweens to.
    /// </summary>
    private Vector3 _originalContentPosition;
    private Vector3 _vec3OldPosition;

    /// <summary>
    /// Accumulates frame time so that Update calls UpdateTime only after more than half a second
    /// has passed.
    /// </summary>
    private float _fUpdateTime;
    /// <summary>
    /// Index-aligned with _lotteryGoodsArray: entry i holds the runtime free-draw state for
    /// template i.
    /// </summary>
    private LotteryGoodsManager.LotteryGoodsOther[] _lotteryGoodsOtherArray;
    private LotteryGoodsTplItem[] _lotteryGoodsArray;


    /// <summary>
    /// First goods template, or null until UpdateItemData has supplied data.
    /// </summary>
    public LotteryGoodsTplItem lotteryGoods { get { return _lotteryGoodsArray != null ? _lotteryGoodsArray[0] : null; } }

    /// <summary>
    /// Shown as the second value in the coin lottery's free-draw count text.
    /// </summary>
    public const int MAXFREENUM = 5;

    private bool _CanClick = false; 

    private LotteryHeroShow _lotteryHeroShow;

    /// <summary>
    /// Label under btnBuy02, cached lazily by the single-entry branch of UpdateItemData and
    /// relabelled for the SPECIAL type.
    /// </summary>
    private UILabel _btnBuy2Label;

    /// <summary>
    /// Each lookup is guarded by a null check, so references already assigned keep their value; the
    /// true flag lets the lookup include inactive children.
    /// </summary>
    private void Awake()
    {
        if (null == _objUpper) _objUpper = UIUtil.GetChildByName<Transform>(gameObject, "objUpper", true).gameObject;
        if (null == _objLower) _objLower = UIUtil.GetChildByName<Transform>(gameObject, "objLower", true).gameObject;
        if (null == _objContent) _objContent = UIUtil.GetChildByName<Transform>(gameObject, "objContent", true).gameObject;
        if (null == _phaHeros) _phaHeros = UIUtil.GetChildByName<PhalanxBox>(gameObject, "objUpper", true);
        if (null == _imgBG2) _imgBG2 = UIUtil.GetChildByName<UISprite>(gameObject, "imgBG2", true);
        if (null == _imgIntroBg01) _imgIntroBg01 = UIUtil.GetChildByName<UISprite>(gameObject, "imgIntroBg01", true);
        if (null == _imgIntroBg02) _imgIntroBg02 = UIUtil.GetChildByName<UISprite>(gameObject, "imgIntroBg02", true);
        if (null == _imgGoodsIcon) _imgGoodsIcon = UIUtil.GetChildByName<UISprite>(gameObject, "imgGoodsIcon", true);
        if (null == _imgGoodsFrame) _imgGoodsFrame = UIUtil.GetChildByName<UISprite>(gameObject, "imgGoodsFrame", true);
        if (null == _imgRedDotUp) _imgRedDotUp = UIUtil.GetChildByName<UISprite>(gameObject, "imgRedDotUp", true);
        if (null == _imgMoneryIconUp) _imgMoneryIconUp = UIUtil.GetChildByName<UISprite>(gameObject, "imgMoneryIconUp", true);
        if (null == _txtMoneryNumUp) _txtMoneryNumUp = UIUtil.GetChildByName<UILabel>(gameObject, "txtMoneryNumUp", true);
        if (null == _txtIntro) _txtIntro = UIUtil.GetChildByName<UILabel>(gameObject, "txtIntro", true);
        if (null == _txtTimeUp) _txtTimeUp = UIUtil.GetChildByName<UILabel>(gameObject, "txtTimeUp", true);
        if (null == _txtBuyInfo) _txtBuyInfo = UIUtil.GetChildByName<UILabel>(gameObject, "txtBuyInfo", true);
        if (null == _btnDetails) _btnDetails = UIUtil.GetChildByName<UIButton>(gameObject, "btnDetails", true);
        if (null == _btnHeroIconBg) _btnHeroIconBg = UIUtil.GetChildByName<UIButton>(gameObject, "btnHeroIconBg", true);
        if (null == _btnOther) _btnOther = UIUtil.GetChildByName<UIButton>(gameObject, "btnOther", true);
        if (null == _objSoul) _objSoul = UIUtil.GetChildByName<Transform>(gameObject, "objSoul", true).gameObject;
        if (null == _imgMoneryIconLow01) _imgMoneryIconLow01 = UIUtil.GetChildByName<UISprite>(gameObject, "imgMoneryIconLow01", true);
        if (null == _imgMoneryIconLow02) _imgMoneryIconLow02 = UIUtil.GetChildByName<UISprite>(gameObject, "imgMoneryIconLow02", true);
        // The field is named without a number, but it binds the child named imgRedDotLow01.
        if (null == _imgRedDotLow) _imgRedDotLow = UIUtil.GetChildByName<UISprite>(gameObject, "imgRedDotLow01", true);
        if (null == _txtLotteryInfo01) _txtLotteryInfo01 = UIUtil.GetChildByName<UILabel>(gameObject, "txtLotteryInfo01", true);
        if (null == _txtLotteryInfo02) _txtLotteryInfo02 = UIUtil.GetChildByName<UILabel>(gameObject, "txtLotteryInfo02", true);
        if (null == _txtMoneryNumLow01) _txtMoneryNumLow01 = UIUtil.GetChildByName<UILabel>(gameObject, "txtMoneryNumLow01", true);
        if (null == _txtMoneryNumLow02) _txtMoneryNumLow02 = UIUtil.GetChildByName<UILabel>(gameObject, "txtMoneryNumLow02", true);
        if (null == _txtLotteryDiscount) _txtLotteryDiscount = UIUtil.GetChildByName<UILabel>(gameObject, "txtLotteryDiscount", true);
        if (null == _btnBack) _btnBack = UIUtil.GetChildByName<UIButton>(gameObject, "btnBack", true);
        if (null == _btnBuy01) _btnBuy01 = UIUtil.GetChildByName<UIButton>(gameObject, "btnBuy01", true);
        if (null == _btnBuy02) _btnBuy02 = UIUtil.GetChildByName<UIButton>(gameObject, "btnBuy02", true);
        // This lookup has no guard and may come back empty; later code checks _backlight before
        // using it.
        _backlight = UIUtil.GetChildByName<Transform>(gameObject, BACKLIGHT, true);
        if( null == _weeklyHero )
            _weeklyHero = Pool.GetComponent<LotteryHero>(UIUtil.GetChildByName<Transform>( gameObject, "weeklyHero", true ));
        // Collects the daily hero children by base name and index range. _UpdateItemData_Special
        // indexes this list with dailyHeroIds, so it needs at least that many entries.
        List<Transform> hero = UIUtil.GetChildrenByName<Transform>( gameObject, "dailyHero0", 0, 2, true );
        for( int iIndex = 0; iIndex < hero.Count; ++ iIndex )
            _dailyHeros.Add( Pool.GetComponent<LotteryHero>(hero[iIndex]) );

        Pool.GetComponent<UIEventListener>(_btnDetails).onClick += _OnClickDetailsBtn;
        Pool.GetComponent<UIEventListener>(_btnBack).onClick += _OnClickBackBtn;
        // Both buy buttons share one handler, which tells them apart by the clicked object's name.
        Pool.GetComponent<UIEventListener>(_btnBuy01).onClick += _OnClickBuy;
        Pool.GetComponent<UIEventListener>(_btnBuy02).onClick += _OnClickBuy;
        Pool.GetComponent<UIEventListener>( _btnOther ).onClick += _OnClickOther;
    }

     void OnDestroy()
    {
        // Removes the details, back and buy handlers added in Awake.
        Pool.GetComponent<UIEventListener>(_btnDetails).onClick -= _OnClickDetailsBtn;
        Pool.GetComponent<UIEventListener>(_btnBack).onClick -= _OnClickBackBtn;
        Pool.GetComponent<UIEventListener>(_btnBuy01).onClick -= _OnClickBuy;
        Pool.GetComponent<UIEventListener>(_btnBuy02).onClick -= _OnClickBuy;
    }

    private void _OnLotteryItemClick( GameObject go )
    {
        // Sends this card's transform with the notification so the receiver can tell which card
        // was clicked.
        PureMVC.Patterns.Facade.Instance.SendNotification( "CENTER_ON_CLICK_LOTTERY" , transform );
    }


    /// <summary>
    /// Reads _goHiding when the wait ends, not when the coroutine starts, so after two quick clicks
    /// both coroutines act on the panel chosen by the latest click.
    /// </summary>
    IEnumerator _hidePortion()
    {
        yield return new WaitForSeconds(_fDuration);
        _goHiding.SetActive(false);
    }

    private void _OnClickDetailsBtn(GameObject go)
    {
		// Starts the tween first, then swaps the panels at once; the hidden panel is deactivated
		// again after _fDuration.
		TweenPosition.Begin(_objContent, _fDuration, _vec3UpperPosition);
        _goHiding = _objUpper;
        _objUpper.SetActive(false);
        _objLower.SetActive(true);        
        StartCoroutine(_hidePortion());
    }

    /// <summary>
    /// Public entry for a drag gesture; it opens the details exactly as the button does, and the
    /// handler ignores its argument.
    /// </summary>
    public void DragUp()
    {
        _OnClickDetailsBtn( gameObject );
    }


    private void _OnClickBackBtn(GameObject go)
    {
		// Mirrors the details handler: it tweens the content back and shows the upper panel again.
		TweenPosition.Begin(_objContent, _fDuration, _originalContentPosition);
        _goHiding = _objLower;
        _objLower.SetActive(false);
        _objUpper.SetActive(true);
        StartCoroutine(_hidePortion());
    }


    private void _OnClickOther( GameObject go )
    {
        PureMVC.Patterns.Facade.Instance.SendNotification( "SHOW_LOTTERY_HOT_HERO" );
    }



    private void _OnClickBuy(GameObject go)
    {
        LotteryGoodsTplItem lotteryItem;
        LotteryGoodsManager.LotteryGoodsOther lotteryGoodsOtherItem;
        // Entry 0 is used for btnBuy01, and also for every click when there is only one entry. The
        // single-entry layout hides btnBuy01, so there btnBuy02 buys entry 0. With two entries,
        // btnBuy02 buys entry 1.
        if (go.name.Equals(_btnBuy01.gameObject.name) || _lotteryGoodsArray.Length <= 1)
        {
            lotteryItem = _lotteryGoodsArray[0];
            lotteryGoodsOtherItem = _lotteryGoodsOtherArray[0];
        }
        else
        {
            lotteryItem = _lotteryGoodsArray[1];
            lotteryGoodsOtherItem = _lotteryGoodsOtherArray[1];
        }
        // The BuySoul lottery needs a minimum VIP level. When the player is below it, an alert
        // offers the diamond shop and nothing is bought.
        if (lotteryItem.id == (int)LotteryId.BuySoul && PlayerManager.me.playerVipLevel < PlayerManager.instance.buySoulBoxVipLevel)
        {
            Pool.GetUI<Alert>("GUI_Alert", true).SetAlertInfo(
                OTManager.Get("lottery_vip_limit", new string[] { PlayerManager.instance.buySoulBoxVipLevel.ToString() }),
                () => PureMVC.Patterns.Facade.Instance.SendNotification( "SHOW_DIAMONDSHOP" ),
                null);
            return;
        }
        // Cost type 1 is checked against coins and 5 against diamonds; any other cost type skips
        // the checks and falls through to the purchase.
        switch (lotteryItem.costType)
        {
            case 1:
                // A player short of coins may still draw when free draws remain and the upper
                // price label currently shows the free text. UpdateTime writes that text from
                // entry 0's cooldown, whichever button was clicked. Example: 50 coins, cost 100,
                // free count 2, label showing free: the buy is sent. If the label still shows 100,
                // the not-enough-money alert appears instead.
                if (PlayerManager.me.playerCoin < lotteryItem.costNum)
                {
                    if (lotteryGoodsOtherItem.lottery_FreeCount <= 0)
                    {
                        Pool.GetUI<Alert>("GUI_Alert", true).ShowMoneyNotEnough(string.Empty);
                        return;
                    }
                    else
                    {
                        if (_txtMoneryNumUp.text == OTManager.Get("lottery_free"))
                        {
                            PureMVC.Patterns.Facade.Instance.SendNotification( "BUY_LOTTERY_GOODS", lotteryItem.id );
                            return;
                        }
                        else
                        {
                            Pool.GetUI<Alert>("GUI_Alert", true).ShowMoneyNotEnough(string.Empty);
                            return;
                        }                        
                    }
                }
                break;
            case 5:
                // Same rule as the coin case, but with diamonds and the diamond shortage alert.
                if (PlayerManager.me.playerDiamond < lotteryItem.costNum)
                {
                    if (lotteryGoodsOtherItem.lottery_FreeCount <= 0)
                    {
                        Pool.GetUI<Alert>("GUI_Alert", true).ShowDiamondNotEnough(string.Empty);
                        return;
                    }
                    else
                    {
                        if (_txtMoneryNumUp.text == OTManager.Get("lottery_free"))
                        {
                            PureMVC.Patterns.Facade.Instance.SendNotification( "BUY_LOTTERY_GOODS", lotteryItem.id );
                            return;
                        }
                        else
                        {
                            Pool.GetUI<Alert>("GUI_Alert", true).ShowDiamondNotEnough(string.Empty);
                            return;
                        }                        
                        
                    }
                }
                break;
        }
        // Reached when the player can afford the draw or the cost type is not checked.
        PureMVC.Patterns.Facade.Instance.SendNotification( "BUY_LOTTERY_GOODS", lotteryItem.id );
    }



    public void UpdateItemData(LotteryGoodsTplItem[] itemArray)
    {
        _lotteryGoodsArray = itemArray; 
        // Builds the runtime-state array at the same length as the templates, with one lookup per
        // template id, so the two arrays stay index-aligned.
        _lotteryGoodsOtherArray = new LotteryGoodsManager.LotteryGoodsOther[itemArray.Length];
        for (int i = 0; i < _lotteryGoodsOtherArray.Length; ++i) 
        {
            _lotteryGoodsOtherArray[i] = LotteryGoodsManager.Instance.GetLotteryGoodsOtherById((LotteryId)_lotteryGoodsArray[i].id);          
        }
        // Two entries give the two-button layout: a single draw on btnBuy01 and a second offer on
        // btnBuy02.
        if (_lotteryGoodsArray.Length > 1)
        {
            _objSoul.SetActive(false);
            _btnBuy01.gameObject.SetActive( true );
            // Entry 0's reward item supplies the shown icon, and its quality picks the frame
            // colour.
            GoodsEntity weeklyHeroEntity = ItemManager.instance.GetGoodsEntity(_lotteryGoodsArray[0].rewardId);
            _imgGoodsIcon.spriteName = weeklyHeroEntity.icon;
            _imgGoodsFrame.spriteName = "bk_zhuangbei_01";
            _imgGoodsFrame.color = ItemManager.instance.GetGradeColor( weeklyHeroEntity.quality );
            _imgRedDotUp.gameObject.SetActive( false );
            _imgRedDotLow.gameObject.SetActive( false );
            // Cost types other than 1 and 5 leave the currency icons and the lower info text
            // unchanged.
            switch (_lotteryGoodsArray[0].costType)
            {
                case 1:
                    _imgMoneryIconUp.spriteName = "pt_jinbi";
                    _imgMoneryIconLow01.spriteName = "pt_jinbi";
                    _imgMoneryIconLow02.spriteName = "pt_jinbi";
                    _txtLotteryInfo02.text = OTManager.Get( "lottery_get_coin_ten_times_info" );
                    break;
                case 5:
                    _imgMoneryIconUp.spriteName = "pt_zuanshi";
                    _imgMoneryIconLow01.spriteName = "pt_zuanshi";
                    _imgMoneryIconLow02.spriteName = "pt_zuanshi";
                    _txtLotteryInfo02.text = OTManager.Get( "lottery_get_diamond_ten_times_info" );
                    break;
            }
            _txtMoneryNumUp.text = _lotteryGoodsArray[0].costNum.ToString();
            _txtIntro.text = _lotteryGoodsArray[0].desc;
            _txtBuyInfo.text = _lotteryGoodsArray[0].buyInfo;
            _txtMoneryNumLow01.text = _lotteryGoodsArray[0].costNum.ToString();
            // The second lower price is the only value taken from entry 1.
            _txtMoneryNumLow02.text = _lotteryGoodsArray[1].costNum.ToString();
            // A diamond lottery fills the hero box with the first-draw hero ids, one slot per id.
            if (_lotteryGoodsArray[0].type == (int)LotteryDataType.DIAMOND)
            {
                int[] heroIds = LotteryGoodsManager.Instance.firstLotteryHeroIds;
                _phaHeros.Reset(1, heroIds.Length, heroIds.Length);
                for (int i = 0; i < _phaHeros.items.Count; ++i)
                {
                    Pool.GetComponent<LotteryHero>(_phaHeros.items[i]).lotteryHeroId = heroIds[i];
                }
                // With four or more slots, the last one is hidden. Example: 4 ids give slots 0 to
                // 2 visible and slot 3 inactive.
                if (_phaHeros.items.Count >= 4)
                {
                    _phaHeros.items[_phaHeros.items.Count - 1].gameObject.SetActive(false);
                }
                if (heroIds.Length > 0)
                {
                    _txtIntro.text = OTManager.Get("lottery_buy_first");
                }
                else
                {
                    _txtTimeUp.gameObject.SetActive(false);
                }
                // The intro text that remains depends on the diamond draw count: at most one
                // previous draw shows the first-buy text, more show the ten-draw info.
                if (LotteryGoodsManager.Instance.diamondLotteryTimes <= 1)
                {
                    _txtIntro.text = OTManager.Get("lottery_buy_first");
                }
                else
                {
                    _txtIntro.text = OTManager.Get("lottery_get_diamond_ten_times_info");
                }
            }
            else
            {
                // Other two-entry types reset the hero box with different arguments and assign no
                // hero ids.
                _phaHeros.Reset(0, 1, 0);
            }
        }
        else
        {
            // A single entry switches to the soul layout: btnBuy01 and the first lower price are
            // hidden, and btnBuy02 shows entry 0's price.
            _objSoul.SetActive(true);
            GoodsEntity cardEntity = ItemManager.instance.GetGoodsEntity(_lotteryGoodsArray[0].rewardId);
            _imgGoodsIcon.spriteName = cardEntity.icon;
            _imgGoodsFrame.spriteName = "bk_zhuangbei_01";
            _imgGoodsFrame.color = ItemManager.instance.GetGradeColor(cardEntity.quality);
            _imgRedDotUp.gameObject.SetActive(false);
            _imgRedDotLow.gameObject.SetActive(false);
            switch (_lotteryGoodsArray[0].costType)
            {
                case 1:
                    _imgMoneryIconUp.spriteName = "pt_jinbi";
                    _imgMoneryIconLow01.gameObject.SetActive(false);
                    _imgMoneryIconLow02.spriteName = "pt_jinbi";
                    break;
                case 5:
                    _imgMoneryIconUp.spriteName = "pt_zuanshi";
                    _imgMoneryIconLow01.gameObject.SetActive(false);
                    _imgMoneryIconLow02.spriteName = "pt_zuanshi";
                    break;
            }
            _txtMoneryNumUp.text = _lotteryGoodsArray[0].costNum.ToString();
            // Copied from the upper label so that both panels show the same price.
            _txtMoneryNumLow02.text = _txtMoneryNumUp.text;
            _txtIntro.text = _lotteryGoodsArray[0].desc;
            _txtBuyInfo.text = _lotteryGoodsArray[0].buyInfo;
            _txtTimeUp.text = "";
            _txtMoneryNumLow01.text = "";
            _txtLotteryInfo01.text = string.Empty;
            _txtLotteryInfo02.text = string.Empty;
            _btnBuy01.gameObject.SetActive(false);
            if( _btnBuy2Label == null )
                _btnBuy2Label = UIUtil.GetChildByName<UILabel>(_btnBuy02.gameObject, "Label");
            // Only the BuySoul id fills the weekly and daily hero views.
            _UpdateItemData_Special((LotteryId)_lotteryGoodsArray[0].id);
            // Lottery id 10 sizes the hero box to the daily hero count plus one: daily ids fill
            // the leading slots and the weekly hero takes the last. Example: 3 daily ids give 4
            // slots, indexes 0 to 2 daily and 3 weekly.
            if (_lotteryGoodsArray[0].id == 10)
            {
                int heroCnt = LotteryGoodsManager.Instance.dailyHeroIds.Length+1;
                _phaHeros.Reset(1, heroCnt, heroCnt);
                for (int i = 0; i < heroCnt-1; ++i)
                {
                    Pool.GetComponent<LotteryHero>(_phaHeros.items[i]).lotteryHeroId =  LotteryGoodsManager.Instance.dailyHeroIds[i]; 
                }
                Pool.GetComponent<LotteryHero>(_phaHeros.items[heroCnt-1]).lotteryHeroId =  LotteryGoodsManager.Instance.weeklyHeroId;
            }
        }
        // Runs for both layouts and applies the type-specific backgrounds, button skins, backlight
        // and button visibility.
        switch ((LotteryDataType)_lotteryGoodsArray[0].type) 
        {
            case LotteryDataType.COIN:
                // Coin lotteries hide the hero icon and the Other buttons and turn the backlight
                // off.
                _btnHeroIconBg.gameObject.SetActive(false);
                _btnOther.gameObject.SetActive(false);
                _imgBG2.spriteName = BG_COIN_2;
                _imgIntroBg01.spriteName = BG_INTRO_COIN;
                _imgIntroBg02.spriteName = BG_INTRO_COIN;
                _SetButtonSprite(BTN_COIN, BTN_COIN_2, _btnDetails, _btnBuy01, _btnBuy02);
                if (_backlight) _backlight.gameObject.SetActive(false);
                break;
            case LotteryDataType.DIAMOND:
                int[] heroIds = LotteryGoodsManager.Instance.firstLotteryHeroIds;
                // When first-draw heroes exist, the hero button stays but its Background_1 child
                // is hidden; with none, the whole button is hidden.
                if (heroIds != null && heroIds.Length > 0)
                {
                    GameObject heroIconBg = _btnHeroIconBg.transform.FindChild("Background_1").gameObject;
                    heroIconBg.SetActive(false);

                }
                else
                {
                    _btnHeroIconBg.gameObject.SetActive(false);
                }
			    
                _imgBG2.spriteName = BG_DIAMOND_2;
                _imgIntroBg01.spriteName = BG_INTRO_DIAMOND;
                _imgIntroBg02.spriteName = BG_INTRO_DIAMOND;
                _SetButtonSprite(BTN_DIAMOND, BTN_DIAMOND_2, _btnDetails, _btnBuy01, _btnBuy02);
                if (_backlight) _backlight.gameObject.SetActive(true);
                break;
            case LotteryDataType.SPECIAL:
                _btnOther.gameObject.SetActive( false );
                // Disables only the discount label's component, so its object stays active.
                _txtLotteryDiscount.enabled = false;
                _imgBG2.spriteName = BG_SOUL_2;
                _imgIntroBg01.spriteName = BG_INTRO_SOUL;
                _imgIntroBg02.spriteName = BG_INTRO_SOUL;
                // Depends on _btnBuy2Label, which is set only in the single-entry branch above;
                // the label's localization key is switched when the component exists.
                JZLocalize l = _btnBuy2Label.gameObject.GetComponent<JZLocalize>();
                if( null != l )
                    l.key = "gui_lotterybuyone";

                _SetButtonSprite(BTN_SOUL, BTN_SOUL_2, _btnDetails, _btnBuy01, _btnBuy02);
                if (_backlight) _backlight.gameObject.SetActive(true);
                break;
        }
    }

    private void _SetButtonSprite(string normalSprite, string pressedSprite, params UIButton[] buttons)
    {
        // Returns early on a null array; otherwise each button gets both the normal and the
        // pressed sprite name.
        if (buttons == null) return;
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].normalSprite = normalSprite;
            buttons[i].pressedSprite = pressedSprite;
        }
    }

    private void _UpdateItemData_Special(LotteryId type)
    {
        if (type == LotteryId.BuySoul)
        {
			// Each daily id is written to the hero view at the same index, so _dailyHeros must
			// hold at least dailyHeroIds.Length views.
			_weeklyHero.lotteryHeroId = LotteryGoodsManager.Instance.weeklyHeroId;
			for( int iIndex = 0; iIndex < LotteryGoodsManager.Instance.dailyHeroIds.Length; ++ iIndex )
				_dailyHeros[iIndex].lotteryHeroId =  LotteryGoodsManager.Instance.dailyHeroIds[iIndex];
        }
    }


    void Update()
    {
        // Nothing runs until UpdateItemData has set the arrays. Example: at 60 frames per second,
        // the accumulator passes 0.5 after 31 frames; it is then reset to zero and any leftover
        // time is dropped.
        if (_lotteryGoodsArray != null)
        {
            _fUpdateTime += Time.deltaTime;
            if (_fUpdateTime > 0.5f)
            {
                UpdateTime();
                _fUpdateTime = 0;
            }
        }
    }

    void UpdateTime()
    {
        // Only entry 0's free-draw state is shown. Remaining seconds are the stored timestamp
        // minus the seconds elapsed since the local time. Example: timestamp 600 with 450 seconds
        // elapsed leaves 150 seconds of countdown; with 700 elapsed the result is -100 and the
        // draw is free.
        if (_lotteryGoodsOtherArray[0].lottery_FreeCount > 0)
        {
            int timeStart = (int)TimeManager.instance.GetTimeInterval(_lotteryGoodsOtherArray[0].lottery_LocalTime);//已经过的时间
            if (_lotteryGoodsArray[0].costType == 1)
            {
                int time = _lotteryGoodsOtherArray[0].lottery_Timestamp - timeStart;//冷却时间
                if (time <= 0)
                {
                    // Passes the remaining free count and MAXFREENUM into the localized text.
                    _txtTimeUp.text = OTManager.Get("lottery_today_free_times", new string[]{_lotteryGoodsOtherArray[0].lottery_FreeCount.ToString(), MAXFREENUM.ToString()});
                    _txtMoneryNumUp.text = OTManager.Get("lottery_free");
                    _txtLotteryInfo01.text = _txtTimeUp.text;
                    _txtMoneryNumLow01.text = _txtMoneryNumUp.text;
                    // The red dots are switched on only when not already active; only
                    // UpdateItemData turns them off again.
                    if (!_imgRedDotUp.gameObject.activeSelf)
                    {
                        _imgRedDotUp.gameObject.SetActive(true);
                        _imgRedDotLow.gameObject.SetActive(true);
                    }
                }
                else
                {
                    _txtMoneryNumUp.text = _lotteryGoodsArray[0].costNum.ToString();
                    _txtMoneryNumLow01.text = _txtMoneryNumUp.text;
                    _txtTimeUp.text = OTManager.Get("lottery_free_time", new string[] { TimeManager.instance.ChangeTimeToString(time) });
                    _txtLotteryInfo01.text = _txtTimeUp.text;
                }
            }
            else
            {
                int time = _lotteryGoodsOtherArray[0].lottery_Timestamp - timeStart;
                if (time <= 0)
                {
                    _txtTimeUp.text = OTManager.Get("lottery_can_buy");
                    _txtMoneryNumUp.text = OTManager.Get("lottery_free");
                    if (!_imgRedDotUp.gameObject.activeSelf)
                    {
                        _imgRedDotUp.gameObject.SetActive(true);
                        _imgRedDotLow.gameObject.SetActive(true);
                    }
                    _txtLotteryInfo01.text = _txtTimeUp.text;
                    _txtMoneryNumLow01.text = _txtMoneryNumUp.text;
                    // The lower info label has already copied the text, so when the hero box has
                    // items only the upper time label is blanked.
                    if (_phaHeros.items.Count > 0)
                    {
                        _txtTimeUp.text = string.Empty;
                    }
                }
                else
                {
                    _txtMoneryNumUp.text = _lotteryGoodsArray[0].costNum.ToString();
                    _txtMoneryNumLow01.text = _txtMoneryNumUp.text;
                    _txtTimeUp.text = OTManager.Get("lottery_free_time", new string[] { TimeManager.instance.ChangeTimeToString(time) });
                    _txtLotteryInfo01.text = _txtTimeUp.text;
                    if (_phaHeros.items.Count > 0)
                    {
                        _txtTimeUp.text = string.Empty;
                    }
                }
            }
        }
        else
        {
            // When no free draws remain, the price is restored. Id 1 shows the no-more-free-draws
            // text and other ids show an empty time label.
            _txtMoneryNumUp.text = _lotteryGoodsArray[0].costNum.ToString();
            if (_lotteryGoodsArray[0].id == 1)
            {
                _txtTimeUp.text = OTManager.Get("lottery_today_free_times_over");
            }
            else
            {
                _txtTimeUp.text = "";
            }
            _txtLotteryInfo01.text = _txtTimeUp.text;
        }
    }

    #endregion
}
