/*
 * Drives the detail view of one flash card. UpdateFlashCardPanel loads the card's template row and
 * the proxy's received-card info, fills in the background and texts, then passes control to one of
 * three display routines, chosen by how the proxy compares the current day with the target day.
 * Those routines toggle the get/buy button, diamond price, forever-use label, show button and
 * countdown, and write FlashCardLeftTime back to the proxy. The CountDown coroutine ticks
 * _leftTime once a second and notifies the rest of the UI when it reaches zero. The button
 * handlers read flashCardTplItem, so UpdateFlashCardPanel must run before any click.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Basic.Managers;

public class FlashCardPanel3D : MonoBehaviour
{
    #region UIComponent
    /// <summary>
    /// Cached layout component, filled lazily by _layout on first use and looked up again whenever
    /// the cached reference is null.
    /// </summary>
    private Layout_FlashCardPanel3D _mLayout;
    private Layout_FlashCardPanel3D _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_FlashCardPanel3D>();
            }
            return _mLayout;
        }
    }

    /// <summary>
    /// Each widget property forwards to the layout, so every access goes through the lazy lookup in
    /// _layout.
    /// </summary>
    public UITexture imgBg { get { return _layout.imgBg; } }
    public UILabel txtFlashCardName { get { return _layout.txtFlashCardName; } }
    public UILabel txtFlashCardFunc { get { return _layout.txtFlashCardFunc; } }
    public UILabel txtLeftTime { get { return _layout.txtLeftTime; } }
    public UILabel txtUseForever { get { return _layout.txtUseForever; } }
    public UILabel txtDiamondNum { get { return _layout.txtDiamondNum; } }
    public UILabel txtBtnGetFC { get { return _layout.txtBtnGetFC; } }
    public GameObject objDiamond { get { return _layout.objDiamond; } }
    public GameObject objTime { get { return _layout.objTime; } }
    public UIButton btnGetFlashCard { get { return _layout.btnGetFlashCard; } }
    public UIButton btnPray { get { return _layout.btnPray; } }
    public UIButton btnHelp { get { return _layout.btnHelp; } }
    public UIButton btnShow { get { return _layout.btnShow; } }
    #endregion

    /// <summary>
    /// Remaining countdown in seconds, copied from the proxy in UpdateFlashCardPanel and lowered by
    /// one after each one-second wait in CountDown.
    /// </summary>
    private int _leftTime;
    /// <summary>
    /// Holds 1 for a free receive and 2 for a diamond purchase, set just before RecvOrBuyFlashCard
    /// is called.
    /// </summary>
    private byte buyType;
    /// <summary>
    /// Template row of the card on display; it stays null until UpdateFlashCardPanel finds a row,
    /// and the click handlers dereference it.
    /// </summary>
    private FlashCardTplItem flashCardTplItem;

    /// <summary>
    /// Fetched through the PureMVC facade on every access rather than cached; the as cast gives
    /// null if the registered object is not a LostQteProxy.
    /// </summary>
    private LostQteProxy proxy
    {
        get { return PureMVC.Patterns.Facade.Instance.RetrieveProxy(LostQteProxy.NAME) as LostQteProxy; }
    }

    void OnEnable()
    {
        // OnDisable removes exactly these handlers, so disabling and re-enabling the panel does
        // not stack duplicate subscriptions.
        Pool.GetComponent<UIEventListener>(btnGetFlashCard).onClick += _OnClickGetFlashCard;
        Pool.GetComponent<UIEventListener>(btnPray).onClick += _OnClickPray;
        Pool.GetComponent<UIEventListener>(btnHelp).onClick += _OnClickBtnHelp;
        Pool.GetComponent<UIEventListener>(btnShow).onClick += _OnClickBtnShow;
    }
    /// <summary>
    /// 更新闪卡面板
    /// </summary>
    public void UpdateFlashCardPanel(int cardId)
    {
        // The template row and the left time are both read before any branch, so every display
        // routine below works on the same snapshot of the proxy.
        flashCardTplItem = proxy.GetFlashCardMsgFromTPL(cardId);
        _leftTime = proxy.getFlashCardInfoDown.LeftTime;

        if (flashCardTplItem != null)
        {
            imgBg.mainTexture = Resourcer.Get<Texture>("TEXTURE", flashCardTplItem.bgId);
            txtFlashCardName.text = flashCardTplItem.name;
            txtFlashCardFunc.text = flashCardTplItem.func;

            // A value of 1 shows and pulses the pray button, and 0 hides it; any other value
            // leaves the button as it was.
            if (proxy.getFlashCardInfoDown.isPrayed == 1)
            {
                btnPray.gameObject.SetActive(true);
                TweenScale.Begin(btnPray.gameObject, 0.2f, new Vector3(1.3f, 1.3f, 1));
                TweenScale.Begin(btnPray.gameObject, 0.2f, new Vector3(1, 1, 1));
            }
            else if (proxy.getFlashCardInfoDown.isPrayed == 0)
            {
                btnPray.gameObject.SetActive(false);
            }

            // Only the first matching branch runs. The first branch also wins while the received
            // card still has time left, whatever the day comparison: for example, a day past the
            // target with _leftTime 120 and HasFashCard true still keeps the countdown view. If
            // none of the three holds, the widgets keep their previous state.
            if (proxy.IsLessThanTargetDays() || (_leftTime > 0 && QTEManager.Instance.HasFashCard()))
            {
                _UpdateLessThanTargetDays(cardId);
            }
            else if (proxy.IsEqualToTargetDays())
            {
                _UpdateInTargetDays(cardId);
            }
            else if (proxy.IsLargerThanTargetDays())
            {
                _UpdateLargerThanTargetDays(cardId);
            }
        }
        else
        {
            // With no template row, none of the widgets is touched and the panel keeps whatever it
            // showed before.
            Debug.LogError("闪卡表中没有响应的数据");
        }
    }

    /// <summary>
    /// 闪卡天数小于目标天数
    /// </summary>
    /// <param name="cardId"></param>
    public void _UpdateLessThanTargetDays(int cardId)
    {
        // Each display routine repeats its own guard, so a direct call made in a different day
        // state changes nothing.
        if (proxy.IsLessThanTargetDays() || (_leftTime > 0 && QTEManager.Instance.HasFashCard()))
        {
            objDiamond.SetActive(false);
            txtUseForever.gameObject.SetActive(false);

            // 可领取红点
            if (proxy.CanRecvCard(cardId))
            {
                btnShow.gameObject.SetActive(true);
            }
            else
            {
                btnShow.gameObject.SetActive(false);
            }

            // 已领取卡片处理
            if (proxy.getFlashCardInfoDown.id != 0)
            {
                btnGetFlashCard.gameObject.SetActive(false);

                // Only the card the player holds shows the countdown; viewing any other card hides
                // it and zeroes the proxy's left time.
                if (cardId == proxy.getFlashCardInfoDown.id) // 已领取卡片显示倒计时，隐藏使用
                {
                    objTime.SetActive(true);
                    // The coroutine is started by name, so stopping it by name first ends any
                    // earlier run; otherwise repeated updates would leave two loops each lowering
                    // _leftTime every second.
                    base.StopCoroutine("CountDown");
                    base.StartCoroutine("CountDown");
                }
                else // 已领取其他卡片，显示领取其他
                {
                    proxy.FlashCardLeftTime = 0;
                    objTime.SetActive(false);
                }
            }
            // 未领取
            else if (proxy.getFlashCardInfoDown.id == 0)
            {
                objTime.SetActive(false);
                proxy.FlashCardLeftTime = 0;

                if (proxy.CanRecvCard(cardId))
                {
                    btnGetFlashCard.gameObject.SetActive(true);
                }
                else
                {
                    btnGetFlashCard.gameObject.SetActive(false);
                }

                // The button is labelled for a free receive, unlike the buy label used past the
                // target day.
                txtBtnGetFC.text = OTManager.Get("flashCardRecv");
            }
        }
    }

    /// <summary>
    /// 闪卡天数等于目标天数
    /// </summary>
    /// <param name="cardId"></param>
    public void _UpdateInTargetDays(int cardId)
    {
        if (proxy.IsEqualToTargetDays())
        {
            objDiamond.SetActive(false);
            txtUseForever.gameObject.SetActive(false);
            objTime.SetActive(false);
            // At the target day the countdown is never shown, so the proxy's left time is always
            // zeroed here.
            proxy.FlashCardLeftTime = 0;

            // 可领取红点
            if (proxy.CanRecvCard(cardId))
            {
                btnShow.gameObject.SetActive(true);
            }
            else
            {
                btnShow.gameObject.SetActive(false);
            }

            // 已领取卡片处理
            if (proxy.getFlashCardInfoDown.id != 0)
            {
                btnGetFlashCard.gameObject.SetActive(false);

                // The forever-use label appears only on the card that was received; any other card
                // keeps it hidden.
                if (cardId == proxy.getFlashCardInfoDown.id) // 已领取卡片显示永久使用
                {
                    txtUseForever.gameObject.SetActive(true);
                }
                else
                {
                    txtUseForever.gameObject.SetActive(false);
                }
            }
            // 未领取
            else if (proxy.getFlashCardInfoDown.id == 0)
            {
                if (proxy.CanRecvCard(cardId))
                {
                    btnGetFlashCard.gameObject.SetActive(true);
                }
                else
                {
                    btnGetFlashCard.gameObject.SetActive(false);
                }

                txtBtnGetFC.text = OTManager.Get("flashCardRecv");
            }
        }
    }

    /// <summary>
    /// 闪卡天数大于目标天数
    /// </summary>
    /// <param name="cardId"></param>
    public void _UpdateLargerThanTargetDays(int cardId)
    {
        if (proxy.IsLargerThanTargetDays())
        {
            objTime.SetActive(false);
            proxy.FlashCardLeftTime = 0;
            txtUseForever.gameObject.SetActive(false);
            // Past the target day the show button stays visible whether or not a card is
            // claimable.
            btnShow.gameObject.SetActive(true);

            // 已领取卡片处理
            if (proxy.getFlashCardInfoDown.id != 0)
            {
                objDiamond.SetActive(false);
                btnGetFlashCard.gameObject.SetActive(false);

                if (cardId == proxy.getFlashCardInfoDown.id) // 已领取卡片显示永久使用
                {
                    txtUseForever.gameObject.SetActive(true);
                }
                else
                {
                    txtUseForever.gameObject.SetActive(false);
                }
            }
            // 未领取
            else
            {
                // An unreceived card past the target day is offered for diamonds, with the price
                // taken from the template row.
                objDiamond.SetActive(true);
                txtDiamondNum.text = flashCardTplItem.price.ToString();
                btnGetFlashCard.gameObject.SetActive(true);
                txtBtnGetFC.text = OTManager.Get("flashCardBuy");
            }
        }
    }

    /// <summary>
    /// Refreshes the time label once a second until _leftTime reaches 0. For example, starting at 2
    /// it shows 2, waits, drops to 1, shows 1, waits, drops to 0, and on the next pass sets
    /// FlashCardLeftTime to -1 and sends CHANGE_TIME_UPDATE_PANEL.
    /// </summary>
    private IEnumerator CountDown()
    {
        bool running = true;

        while (running)
        {
            // activeSelf checks only the label's own flag, so hiding a parent object does not end
            // the loop.
            if (!txtLeftTime.gameObject.activeSelf)
            {
                proxy.FlashCardLeftTime = 0;
                running = false;
                yield break;
            }

            if (_leftTime > 0)
            {
                // Only elements 1 to 3 of the DHMS array are formatted for display; element 0 is
                // not shown.
                int[] DHMS = TimeManager.instance.CalculateCountDown(_leftTime);
                txtLeftTime.text = TimeManager.instance.ChangeTimeToString(DHMS[1], DHMS[2], DHMS[3]);

                // The wait comes before the decrement, so each value stays on screen for about one
                // second.
                yield return new WaitForSeconds(1);
                _leftTime = _leftTime - 1;
                proxy.FlashCardLeftTime = DHMS[1] + DHMS[2] + DHMS[3];
            }
            else if (_leftTime == 0)
            {
                running = false;
                // -1 is the same value HollySkillPanel writes when it opens.
                proxy.FlashCardLeftTime = -1;
                PureMVC.Patterns.Facade.Instance.SendNotification("CHANGE_TIME_UPDATE_PANEL");
                yield break;
            }
        }
    }

    #region 按钮事件
    /// <summary>
    /// 领取或购买当前闪卡
    /// </summary>
    /// <param name="go"></param>
    private void _OnClickGetFlashCard(GameObject go)
    {
        // 小于或等于目标天数领取
        if (proxy.IsLessThanTargetDays() || proxy.IsEqualToTargetDays())
        {
            // If a card has already been received (id not 0), a click does nothing in either
            // branch.
            if (proxy.getFlashCardInfoDown.id == 0)
            {//还没有领取卡片
                buyType = 1;
                proxy.RecvOrBuyFlashCard(flashCardTplItem.id, buyType);
            }
        }
        // 大于目标天数领取
        else if (proxy.IsLargerThanTargetDays())
        {
            if (proxy.getFlashCardInfoDown.id == 0)
            {//还没有领取卡片
                // The purchase is sent only when the player's diamonds reach the price; for
                // example, 50 diamonds against a price of 80 opens the not-enough alert instead.
                if (PlayerManager.me.playerDiamond < flashCardTplItem.price)
                {
                    Pool.GetUI<Alert>("GUI_Alert").ShowDiamondNotEnough();
                }
                else
                {
                    buyType = 2; //表示钻石
                    proxy.RecvOrBuyFlashCard(flashCardTplItem.id, buyType);
                }
            }
        }
    }

    // 祈福按钮
    private void _OnClickPray(GameObject go)
    {
        // 已领取卡片才可祈福，否则提示
        if (proxy.getFlashCardInfoDown.id != 0)
        {
            // The id is copied into a local variable, so the confirm callback later sends the card
            // id as it was at click time.
            int cardId = flashCardTplItem.id;

            if (cardId == proxy.getFlashCardInfoDown.id)
            {
                GameObject go1 = Pool.GetUI("GUI_Notify");
                string strWord = OTManager.Get("PrayTitle");
                // Builds the prompt text. For rewards A (a QTE the player does not own) and B (not
                // a QTE), it yields the PrayTitle text followed by the LostQTE text, "A", and B,
                // with the final trailing comma cut off. QTE rewards that the player already owns
                // are left out.
                if (flashCardTplItem.reward.Length > 0)
                {
                    bool hasQte = false;
                    for (int i = 0; i < flashCardTplItem.reward.Length; i++)
                    {
                        int goodsId = flashCardTplItem.reward[i].goodsId;
                        GoodsEntity goodsEntity = ItemManager.instance.GetGoodsEntity(goodsId);
                        bool hasThis = false;
                        if (goodsEntity.type == Goods_Type.QTE)
                        {
                            byte qteId = (byte)goodsEntity.subtype;
                            // A QTE reward counts as owned when its subtype, cast to byte, appears
                            // in QTEManager's allQteIds.
                            hasThis = System.Array.Exists(QTEManager.Instance.allQteIds, x => x == qteId);
                            hasQte = hasQte && hasThis;
                            if (!hasThis)
                            {
                                strWord = strWord + OTManager.Get("LostQTE") + "\"" + goodsEntity.goods_name + "\",";
                            }
                        }
                        else
                        {
                            strWord = strWord + goodsEntity.goods_name + ",";
                        }
                    }
                    // Every appended entry ends with a comma, so only the last one is trimmed.
                    if (strWord.EndsWith(","))
                    {
                        strWord = strWord.Substring(0, strWord.Length - 1);
                    }
                }
               
                // The pray message is not sent here; it goes out only when Notify invokes this
                // callback.
                go1.GetComponent<Notify>().SetNotify(strWord, delegate
                {
                    proxy.SentPrayMsg(cardId);
                });
            }
            else
            {
                // A different card was received, so this card cannot be prayed on.
                Hint.Show(OTManager.Get("Needed_Recv_Or_Buy_Flash_Card"));
            }
        }
        else
        {
            Hint.Show(OTManager.Get("Needed_Recv_Or_Buy_Flash_Card"));
        }
    }

    // 说明
    private void _OnClickBtnHelp(GameObject go)
    {
        PureMVC.Patterns.Facade.Instance.SendNotification("SHOW_HELP_PANEL", true);
    }

    // 秀卡片按钮
    private void _OnClickBtnShow(GameObject go)
    {
        // Uses flashCardTplItem, which UpdateFlashCardPanel must have set; a null row throws a
        // NullReferenceException here.
        PureMVC.Patterns.Facade.Instance.SendNotification("SHOW_DETAIL_FLASH_CARD", flashCardTplItem.id);
    }
    #endregion

    void OnDisable()
    {
        // Mirrors OnEnable, removing the same four handlers.
        Pool.GetComponent<UIEventListener>(btnGetFlashCard).onClick -= _OnClickGetFlashCard;
        Pool.GetComponent<UIEventListener>(btnPray).onClick -= _OnClickPray;
        Pool.GetComponent<UIEventListener>(btnHelp).onClick -= _OnClickBtnHelp;
        Pool.GetComponent<UIEventListener>(btnShow).onClick -= _OnClickBtnShow;
    }
}
