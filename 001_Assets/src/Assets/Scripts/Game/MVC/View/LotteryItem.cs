/*
 * Drives one card in the lottery carousel. It shows a goods entry's name, icon, price and
 * free-draw countdown, and turns a buy click into a BUY_LOTTERY_GOODS notification after VIP and
 * currency checks. Goods data comes from LotteryGoodsManager by this card's type, through
 * properties read fresh on every access. The owning panel sets CanClick on the centred card and
 * calls UpdateItemData. Update refreshes the countdown twice a second. Soul-box cards also slide
 * between an upper and a lower content half and show a hero preview while a hero icon is pressed.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Patterns;
using Basic.Managers;
using System;

public class LotteryItem : MonoBehaviour
{

    #region


    /// <summary>
    /// Every listener added here has a matching removal in OnDestroy; keep the two lists in step
    /// when adding handlers.
    /// </summary>
    void Awake()
    {
        m_fUpdateTime = 0f;
        m_Transform = transform;
        m_vec3OldPosition = m_Transform.localPosition;

        Pool.GetComponent<UIEventListener>(m_BuyBtn).onClick += _OnClickBuy;

        Pool.GetComponent<UIEventListener>(gameObject).onDrag += _OnDrag;
        Pool.GetComponent<UIEventListener>(gameObject).onClick += _OnLotteryItemClick;

        // Soul-box cards need weeklyHero and every dailyHeros entry assigned, or GetComponent is
        // called on a missing object.
        if (type == LotteryGoodsManager.LotteryType.LOTTERY_SOUL_BOX) {
            Pool.GetComponent<UIEventListener>(weeklyHero).onPress += _OnPressShow;

            dailyHeros.ForEach(item => { Pool.GetComponent<UIEventListener>(item).onPress += _OnPressShow; });
        }

        _InitSpecial();
    }

    /// <summary>
    /// Stores content's starting position so the back button can tween it home, and starts with
    /// only the upper half visible.
    /// </summary>
    void _InitSpecial() {

        if (type == LotteryGoodsManager.LotteryType.LOTTERY_SOUL_BOX) {
            _originalContentPosition = content.transform.localPosition;
            Pool.GetComponent<UIEventListener>(btnDetails).onClick += _OnClickDetailsBtn;
            Pool.GetComponent<UIEventListener>(btnBack).onClick += _OnClickBackBtn;

            goUpper.SetActive(true);
            goLower.SetActive(false);
        }
    }

    /// <summary>
    /// Mirrors Awake and _InitSpecial so the pooled listeners do not keep calling into a destroyed
    /// card.
    /// </summary>
    void OnDestroy()
    {
        Pool.GetComponent<UIEventListener>(m_BuyBtn).onClick -= _OnClickBuy;

        Pool.GetComponent<UIEventListener>(gameObject).onDrag -= _OnDrag;
        Pool.GetComponent<UIEventListener>(gameObject).onClick -= _OnLotteryItemClick;

        if (type == LotteryGoodsManager.LotteryType.LOTTERY_SOUL_BOX) {
            Pool.GetComponent<UIEventListener>(weeklyHero).onPress -= _OnPressShow;

            dailyHeros.ForEach(item => { Pool.GetComponent<UIEventListener>(item).onPress -= _OnPressShow; });
        }

        _DestorySpecial();
    }

    void _DestorySpecial() {
        if (type == LotteryGoodsManager.LotteryType.LOTTERY_SOUL_BOX) {
            Pool.GetComponent<UIEventListener>(btnDetails).onClick -= _OnClickDetailsBtn;
            Pool.GetComponent<UIEventListener>(btnBack).onClick -= _OnClickBackBtn;
        }
    }

    /// <summary>
    /// Passes this card's transform so whichever receiver handles the notification can centre the
    /// carousel on it.
    /// </summary>
    private void _OnLotteryItemClick(GameObject go)
    {
        Facade.Instance.SendNotification("CENTER_ON_CLICK_LOTTERY", transform);
    }

    #endregion

    #region detail

    #region public data

    public UISprite m_spGoodsIcon;
    public UISprite m_spMoneyIcon;
    public UISprite m_spRedDot;

    public UILabel m_labName;
    public UILabel m_labMoneyNum;
    public UILabel m_labIntro;

    public UIButton m_BuyBtn;

    public UILabel m_labTime;

    public int rotateSpeed;

    public Transform m_Transform;

    #endregion

    #region private data

    /// <summary>
    /// Seconds gathered since the last countdown refresh; Update resets it.
    /// </summary>
    private float m_fUpdateTime;

    /// <summary>
    /// Per-type runtime state such as the free-draw count and countdown timestamps, looked up again
    /// on every read.
    /// </summary>
    LotteryGoodsManager.LotteryGoodsOther _lotteryGoodsOther
    {
        get
        {
            return LotteryGoodsManager.Instance.GetLotteryGoodsOtherByType(type);
        }
    }


    LotteryGoods _lotteryGoods
    {
        get
        {
            return LotteryGoodsManager.Instance.GetLotteryGoodsByType(type);
        }
    }

    #endregion

    #region Soul Box

    /// <summary>
    /// Picks the goods entry and turns on the soul-box extras. Awake reads it, so it must be set in
    /// the inspector before the card wakes.
    /// </summary>
    public LotteryGoodsManager.LotteryType type;

    public Vector3 upperPosition;
    public GameObject content;

    public float duration;

    public UIButton btnDetails;
    public UIButton btnBack;
    public UILabel labelCostLower;

    public GameObject goUpper;
    public GameObject goLower;

    public LotteryHero weeklyHero;
    public List<LotteryHero> dailyHeros;

    /// <summary>
    /// The half to switch off once the current slide ends.
    /// </summary>
    GameObject _goHiding;

    Vector3 _originalContentPosition;

    /// <summary>
    /// Shows the lower half at once so it is visible during the slide, then hides the upper half
    /// after duration seconds.
    /// </summary>
    void _OnClickDetailsBtn(GameObject go) {

        TweenPosition.Begin(content, duration, upperPosition);

        _goHiding = goUpper;

        goLower.SetActive(true);

        StartCoroutine(_hidePortion());
    }

    /// <summary>
    /// Waits one tween length before hiding, so the outgoing half stays on screen while content
    /// moves.
    /// </summary>
    System.Collections.IEnumerator _hidePortion() {

        yield return new WaitForSeconds(duration);

        _goHiding.SetActive(false);
    }

    /// <summary>
    /// Reverse of the details click: tweens back to the stored start position and hides the lower
    /// half afterwards.
    /// </summary>
    void _OnClickBackBtn(GameObject go) {

        TweenPosition.Begin(content, duration, _originalContentPosition);

        _goHiding = goLower;

        goUpper.SetActive(true);

        StartCoroutine(_hidePortion());
    }
    #endregion

    #region action

    /// <summary>
    /// Only the card the panel has centred accepts purchases.
    /// </summary>
    private void _OnClickBuy(GameObject go)
    {
        if (!_CanClick)
        {
            return;
        }

        // Soul-box purchases need VIP level 11; below that, an alert offers to open the diamond
        // shop.
        if ((type == LotteryGoodsManager.LotteryType.LOTTERY_SOUL_BOX) && PlayerManager.me.playerVipLevel < 11) {

            GameObject goAlert = Pool.Get("GUI_Alert", Scene.Instance.uiLayer2D, null);
            Alert theAlert = goAlert.GetComponent<Alert>();

            theAlert.SetAlertInfo(OTManager.Get("lottery_vip_limit", 11.ToString()), () =>
            { Facade.Instance.SendNotification("SHOW_DIAMONDSHOP"); }, null);

            return;
        }

        // Cost type 1 is checked against coins and 5 against diamonds. Any other type skips the
        // checks and buys directly.
        switch (this._lotteryGoods.Lottery_CostType)
        {
            case 1:
                {
                    // An affordable price falls through to the final notification. When the player
                    // is short: with no free draws left, a not-enough-coins alert shows. With free
                    // draws left, the buy goes through only if the countdown has reached zero.
                    if (PlayerManager.me.playerCoin < this._lotteryGoods.Lottery_CostNum)
                    {
                        if (_lotteryGoodsOther.lottery_FreeCount <= 0)
                        {
                            GameObject goAlert = Pool.Get("GUI_Alert", Scene.Instance.uiLayer2D, null);
                            Alert theAlert = goAlert.GetComponent<Alert>();

                            theAlert.ShowMoneyNotEnough("");
                            return;
                        }
                        else
                        {
                            // The price label is the ready flag: UpdateTime writes the
                            // "lottery_free" text there only once secD has reached zero.
                            if (m_labMoneyNum.text == OTManager.Get("lottery_free"))
                            {
                                Facade.Instance.SendNotification("BUY_LOTTERY_GOODS", this._lotteryGoods.Lottery_Id);
                            }
                            else
                            {
                                GameObject goAlert = Pool.Get("GUI_Alert", Scene.Instance.uiLayer2D, null);
                                Alert theAlert = goAlert.GetComponent<Alert>();

                                theAlert.ShowMoneyNotEnough("");
                            }
                            return;
                        }
                    }
                }
                break;
            // Same flow as the coin branch, using diamonds and the diamond alert.
            case 5:
                {
                    if (PlayerManager.me.playerDiamond < this._lotteryGoods.Lottery_CostNum)
                    {
                        if (_lotteryGoodsOther.lottery_FreeCount <= 0)
                        {
                            GameObject goAlert = Pool.Get("GUI_Alert", Scene.Instance.uiLayer2D, null);
                            Alert theAlert = goAlert.GetComponent<Alert>();

                            theAlert.ShowDiamondNotEnough("");

                            return;
                        }
                        else
                        {
                            if (m_labMoneyNum.text == OTManager.Get("lottery_free"))
                            {
                                Facade.Instance.SendNotification("BUY_LOTTERY_GOODS", this._lotteryGoods.Lottery_Id);
                            }
                            else
                            {
                                GameObject goAlert = Pool.Get("GUI_Alert", Scene.Instance.uiLayer2D, null);
                                Alert theAlert = goAlert.GetComponent<Alert>();

                                theAlert.ShowDiamondNotEnough("");
                            }
                            return;
                        }
                    }
                }
                break;
            default:
                break;
        }

        // Reached when the player can afford the price or the cost type is neither 1 nor 5.
        Facade.Instance.SendNotification("BUY_LOTTERY_GOODS", this._lotteryGoods.Lottery_Id);
    }

    /// <summary>
    /// Sets the shared drag flag so the panel rescales items each frame until it clears the flag
    /// after snapping.
    /// </summary>
    private void _OnDrag(GameObject go, Vector2 delta)
    {
        if (!LotteryGoodsManager.Instance.isDrag)
        {
            LotteryGoodsManager.Instance.isDrag = true;
        }
    }

    #endregion

    #region public Method

    /// <summary>
    /// Hides the red dot; UpdateTime turns it back on when a free draw becomes ready.
    /// </summary>
    public void UpdateItemData()
    {
        m_spRedDot.gameObject.SetActive(false);

        m_labName.text = _lotteryGoods.Lottery_Name;
        m_labIntro.text = _lotteryGoods.Lottery_Intor;
        m_spGoodsIcon.spriteName = _lotteryGoods.Lottery_Icon;

        // Cost types other than 1 and 5 keep whatever money icon the sprite already had.
        switch (this._lotteryGoods.Lottery_CostType)
        {
            case 1:
                m_spMoneyIcon.spriteName = "goldicon";
                break;
            case 5:
                m_spMoneyIcon.spriteName = "Diamond_Single";
                break;
            default:
                break;
        }

        _UpdateItemData_Special();
    }

    /// <summary>
    /// The loop runs over the manager's dailyHeroIds length, so dailyHeros needs at least that many
    /// entries or indexing throws.
    /// </summary>
    void _UpdateItemData_Special() {
        if(type == LotteryGoodsManager.LotteryType.LOTTERY_SOUL_BOX) {
            weeklyHero.lotteryHeroId = LotteryGoodsManager.Instance.weeklyHeroId;

            for(int i = 0; i < LotteryGoodsManager.Instance.dailyHeroIds.Length; i++) {
                dailyHeros[i].lotteryHeroId = LotteryGoodsManager.Instance.dailyHeroIds[i];
            }
        }
    }

    #endregion

    /// <summary>
    /// Nothing refreshes until goods data for this type exists.
    /// </summary>
    void Update()
    {
        if (_lotteryGoods == null)
        {
            return;
        }

        m_fUpdateTime += Time.deltaTime;
        // The timer resets to 0 and the overshoot is dropped, so at 60 fps the label updates about
        // every 31 frames (31 × 0.0167 ≈ 0.52 s).
        if (m_fUpdateTime > 0.5f)
        {
            UpdateTime();
            m_fUpdateTime = 0f;
        }
    }

    /// <summary>
    /// Only used as the "out of" number in the daily free-times text.
    /// </summary>
    public int MAXFREENUM = 5;

    /// <summary>
    /// Remaining seconds are lottery_Timestamp minus the seconds TimeManager reports since
    /// lottery_LocalTime. Zero or below means a free draw is ready; otherwise the price and an
    /// hh:mm:ss countdown are shown.
    /// </summary>
    void UpdateTime()
    {
        if (_lotteryGoodsOther.lottery_FreeCount > 0)
        {
            long diffTimeSpace = TimeManager.instance.GetTimeInterval(_lotteryGoodsOther.lottery_LocalTime);

            // Coin-priced goods show "n of MAXFREENUM" free times when ready; other goods show a
            // can-buy text.
            if (this._lotteryGoods.Lottery_CostType == 1)
            {
                //宝箱
                int secD = _lotteryGoodsOther.lottery_Timestamp - (int)diffTimeSpace;
                if (secD <= 0)
                {
                    m_labTime.text = OTManager.Get("lottery_today_free_times", _lotteryGoodsOther.lottery_FreeCount.ToString(), MAXFREENUM.ToString());
                    m_labMoneyNum.text = OTManager.Get("lottery_free");
                    if (!m_spRedDot.gameObject.activeSelf)
                    {
                        m_spRedDot.gameObject.SetActive(true);
                    }
                }
                else
                {
                    // E.g. secD 3725 gives 1 h, (3725 % 3600) / 60 = 2 min, 3725 % 60 = 5 s, shown
                    // as "01:02:05".
                    int hourD = secD / 3600;
                    int minuteD = (secD % 3600) / 60;
                    int singleD = secD % 60;
                    m_labMoneyNum.text = this._lotteryGoods.Lottery_CostNum.ToString();
                    m_labTime.text = OTManager.Get("lottery_free_time", ChangeTimeToString(hourD, minuteD, singleD));
                }


            }
            else
            {
                //卡包
                int secD = _lotteryGoodsOther.lottery_Timestamp - (int)diffTimeSpace;
                if (secD <= 0)
                {
                    m_labTime.text = OTManager.Get("lottery_can_buy");
                    m_labMoneyNum.text = OTManager.Get("lottery_free");
                    if (!m_spRedDot.gameObject.activeSelf)
                    {
                        m_spRedDot.gameObject.SetActive(true);
                    }
                }
                else
                {

                    int hourD = secD / 3600;
                    int minuteD = (secD % 3600) / 60;
                    int singleD = secD % 60;
                    m_labMoneyNum.text = this._lotteryGoods.Lottery_CostNum.ToString();
                    m_labTime.text = OTManager.Get("lottery_free_time", ChangeTimeToString(hourD, minuteD, singleD));
                }
            }
        }
        else
        {
            // With no free draws left the price always shows; only goods id 1 gets the "free times
            // over" text, and others clear the time label.
            m_labMoneyNum.text = this._lotteryGoods.Lottery_CostNum.ToString();
            if (this._lotteryGoods.Lottery_Id == 1)
            {
                m_labTime.text = OTManager.Get("lottery_today_free_times_over");
            }
            else
            {
                m_labTime.text = string.Empty;
            }
        }

        // The soul-box lower half mirrors the price label so both halves show the same cost.
        if (type == LotteryGoodsManager.LotteryType.LOTTERY_SOUL_BOX) {
            labelCostLower.text = m_labMoneyNum.text;
        }
    }

    /// <summary>
    /// Pads each part to at least two digits; 100 hours stays "100".
    /// </summary>
    private String ChangeTimeToString(int h, int m, int s)
    {
        String strResult = string.Empty;
        strResult = string.Format("{0}:{1}:{2}", h.ToString().PadLeft(2, '0'), m.ToString().PadLeft(2, '0'), s.ToString().PadLeft(2, '0'));
        return strResult;
    }

    #region m_vec3OldPosition

    /// <summary>
    /// Starts as the local position cached in Awake; other code may overwrite it.
    /// </summary>
    public Vector3 OldPosition
    {
        get
        {
            return m_vec3OldPosition;
        }
        set
        {
            m_vec3OldPosition = value;
        }
    }

    #endregion

    #region CanClick

    bool _CanClick = false;

    /// <summary>
    /// The setter also enables or disables the buy button, and the details button on soul-box
    /// cards, so only the centred card is interactive.
    /// </summary>
    public bool CanClick
    {
        get
        {
            return _CanClick;
        }
        set
        {
            _CanClick = value;
            m_BuyBtn.isEnabled = value;

            if (type == LotteryGoodsManager.LotteryType.LOTTERY_SOUL_BOX) {
                btnDetails.isEnabled = value;
            }
        }
    }

    #endregion

    #region OnPress

    private LotteryHeroShow _lotteryHeroShow;

    /// <summary>
    /// Pressing a hero icon spawns one pooled preview, placed 109 left and 119 up from the icon's
    /// local position and showing that hero's id. Releasing recycles it. A second press while a
    /// preview exists does nothing.
    /// </summary>
    private void _OnPressShow(GameObject go, bool state) {
        if (state) {
            if (_lotteryHeroShow == null) {
                GameObject HeroShow = Pool.Get("GUI_Lottery_Hero_Show", Scene.Instance.uiLayer2D, null);

                _lotteryHeroShow = HeroShow.GetComponent<LotteryHeroShow>();

                _lotteryHeroShow.transform.localPosition = new Vector3(go.transform.localPosition.x - 109f, go.transform.localPosition.y + 119f, 0);

                LotteryHero lotteryHero = go.GetComponent<LotteryHero>();

                _lotteryHeroShow.lotteryHeroShowId = lotteryHero.lotteryHeroId;
            }
        }
        else {
            if(_lotteryHeroShow != null) {
                Pool.Recycle(_lotteryHeroShow.gameObject);
                _lotteryHeroShow = null;
            }
        }
    }

    #endregion


    #endregion

    #region OldPosition

    private Vector3 m_vec3OldPosition;

    #endregion
}
