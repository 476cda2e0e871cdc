/*
 * Drives a card panel whose list of cards comes from a PureMVC proxy. ShowFlashCard fills the
 * scrolling list with every card id and, after a short delay, asks the proxy for server info if
 * none is cached. InitFlashCard and UpdateFlashCardPanel then tint the list, move the highlight
 * effect and fill the detail area for the chosen card. One of three layout methods is chosen by
 * comparing the current time with the proxy's target days, and a one-second countdown coroutine
 * can run alongside. Button handlers subscribed in OnEnable turn clicks into proxy requests,
 * confirmation dialogs or facade notifications.
 */
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;

using System;
using System.Collections;
using System.Collections.Generic;

public class FlashCardPanel : MonoBehaviour
{
    private Layout_FlashCardPanel _mLayout;
    private int _leftTime;
    /// <summary>
    /// Looks up the layout component on first use and caches it, so the widget properties below
    /// cost one GetComponent call at most while the field stays set.
    /// </summary>
    private Layout_FlashCardPanel _layout { get { if (_mLayout == null) { _mLayout = GetComponent<Layout_FlashCardPanel>(); } return _mLayout; } }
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
    public UIButton btnShow{ get { return _layout.btnShow; } }
    public AsynPhalanx phalanx { get {return _layout.phalanx; } }

    /// <summary>
    /// Fetched from the facade on every access rather than cached, so each use reads whatever proxy
    /// is registered at that moment.
    /// </summary>
    private LostQteProxy proxy { get { return Facade.Instance.RetrieveProxy(LostQteProxy.NAME) as LostQteProxy; } }

    void OnEnable()
    {
        // Each handler added here is removed in OnDisable, so disabling and re-enabling the panel
        // does not attach duplicate handlers.
        Pool.GetComponent<UIEventListener>(btnGetFlashCard.gameObject).onClick += _OnClickGetFlashCard;
        Pool.GetComponent<UIEventListener>(btnPray.gameObject).onClick += _OnClickPray;
        Pool.GetComponent<UIEventListener>(btnHelp.gameObject).onClick += _OnClickBtnHelp;
        Pool.GetComponent<UIEventListener>(btnShow.gameObject).onClick += _OnClickBtnShow;
    }
    //初始化向服务器要的数据
    private FlashCardTplItem flashCardTplItem;
    public void ShowFlashCard()
    {
        // Builds one list item per entry of allCardsId, passing the ids as item data; later
        // methods index phalanx.items with proxy.GetIndexById, so item order must match allCardsId
        // order.
        phalanx.Build<FlashCardItem, int>(1, proxy.allCardsId.Length,proxy.allCardsId);
        StartCoroutine(GetFlashCardMsg());
    }
    IEnumerator GetFlashCardMsg()
    {
        yield return new WaitForSeconds(0.2f);
        // A value of -1 is what CountDown writes when a countdown reaches zero. It triggers a
        // fresh server request; any other cached value skips it.
        if (proxy.FlashCardLeftTime == -1)
        {
            proxy.GetFlashCardInfo();
        }
    }
    //初始化列表
    public void InitFlashCard(int cardId)
    {
        // Tinting runs before the detail update, which also moves the highlight effect to the same
        // card.
        _SetCardColorGray(cardId);
        UpdateFlashCardPanel(cardId);
    }
    //设置列表中的灰色和正常颜色
    private void _SetCardColorGray(int cardId)
    {
        //没有闪卡，返回的id为0
        if (proxy.getFlashCardInfoDown.id == 0)
        {
             //距离初始时间小于目标时间，只有初始的一张可以开
            if (proxy.IsLessThanTargetDays())
            {
                // With no card held and the target days not yet reached, only the chosen card
                // stays white. For example, with 4 cards and index 2, the first loop grays item 3
                // and the second grays items 0 and 1. If the id is not found (-1), nothing is
                // recolored.
                int index = proxy.GetIndexById(cardId);
                if (index != -1)
                {
                    //选中卡白色
                    Pool.GetComponent<FlashCardItem>(phalanx.items[index]).icon.color = Color.white;
                    //选中卡往后卡灰色
                    if (index < proxy.allCardsId.Length - 1)
                        for (int i = index; i < proxy.allCardsId.Length - 1; i++)
                        {
                            Pool.GetComponent<FlashCardItem>(phalanx.items[(i + 1)]).icon.color = UIUtil.GrayColor;
                           
                        }
                    //选中卡往前卡灰色
                    for (int j = 0; j < (index); j++)
                    {
                        Pool.GetComponent<FlashCardItem>(phalanx.items[j]).icon.color = UIUtil.GrayColor;
                    }

                }
            }
            //距离时间为规定天数的整数倍，允许购买
            else if (proxy.IsEqualToTargetDays() || proxy.IsLargerThanTargetDays())
            {
                // Once the target day is reached or passed, every built item is shown white, since
                // any card may then be taken. This loop runs to phalanx.asynCount rather than
                // allCardsId.Length.
                for (int i = 0; i < phalanx.asynCount; i++)
                {
                    Pool.GetComponent<FlashCardItem>(phalanx.items[i]).icon.color = Color.white;
                }

            }
        }
        else if (proxy.getFlashCardInfoDown.id != 0)
        {
            // While a card is held, the same single-white, rest-gray tinting applies regardless of
            // the day checks.
            int index = proxy.GetIndexById(cardId);
            if (index != -1)
            {
                 //选中卡白色
                    Pool.GetComponent<FlashCardItem>(phalanx.items[index]).icon.color = Color.white;
                    //选中卡往后卡灰色
                    if (index < proxy.allCardsId.Length - 1)
                        for (int i = index; i < proxy.allCardsId.Length - 1; i++)
                        {
                            Pool.GetComponent<FlashCardItem>(phalanx.items[(i + 1)]).icon.color = UIUtil.GrayColor;
                           
                        }
                    //选中卡往前卡灰色
                    for (int j = 0; j < (index); j++)
                    {
                        Pool.GetComponent<FlashCardItem>(phalanx.items[j]).icon.color = UIUtil.GrayColor;
                    }
            }
        }

    }

    //隐藏全部的FX
    public void HideAllCardFX()
    {
        // Assumes phalanx.items holds at least allCardsId.Length entries, which ShowFlashCard's
        // Build call is meant to provide.
        for (int i = 0; i < proxy.allCardsId.Length; i++)
        {
            Pool.GetComponent<FlashCardItem>(phalanx.items[i]).FlashCardFx.gameObject.SetActive(false);
        }
    }
    //设置某张卡的FX
    private void _SetCardFX(int cardId)
    {
        // Works like the tinting: the effect is switched on for the found index and off for every
        // item before and after it. An unknown id leaves all effects as they were.
        int index = proxy.GetIndexById(cardId);
        if (index != -1)
        {
            //选中显示FX
            Pool.GetComponent<FlashCardItem>(phalanx.items[index]).FlashCardFx.gameObject.SetActive(true);
            //选中卡往后不显示
            if (index < proxy.allCardsId.Length - 1)
                for (int i = index; i < proxy.allCardsId.Length - 1; i++)
                {
                    Pool.GetComponent<FlashCardItem>(phalanx.items[(i + 1)]).FlashCardFx.gameObject.SetActive(false);

                }
            //选中卡往前不显示
            for (int j = 0; j < (index); j++)
            {
                Pool.GetComponent<FlashCardItem>(phalanx.items[j]).FlashCardFx.gameObject.SetActive(false);
            }
        }
    }
    //更新闪卡界面
    public void UpdateFlashCardPanel()
    {
        // Reuses the id of the last card shown, so the overload taking a card id must have run
        // first to set flashCardTplItem.
        UpdateFlashCardPanel(flashCardTplItem.id);
    }

    public void UpdateFlashCardPanel(int cardId)
    {
        flashCardTplItem = proxy.GetFlashCardMsgFromTPL(cardId);
        // The server's remaining time is copied only while no countdown is running, so redrawing
        // for another card does not reset a countdown already ticking.
        if (!proxy.isStartCoroutine)
            _leftTime = proxy.getFlashCardInfoDown.LeftTime;
        _SetCardFX(cardId);
        //闪卡信息是基本不变的
        if (flashCardTplItem != null)
        {
            //卡的背景图
            imgBg.mainTexture = Resourcer.Get<Texture>("TEXTURE", flashCardTplItem.bgId);
            //卡的名字
            txtFlashCardName.text = flashCardTplItem.name;
            //卡的说明
            txtFlashCardFunc.text = flashCardTplItem.func;
            // The pray button is only visible on the held card and only when the server reports
            // isPrayed as 1. Other values leave its visibility as it was for the held card.
            if (cardId == proxy.getFlashCardInfoDown.id)
            {
                if (proxy.getFlashCardInfoDown.isPrayed == 1)
                {
                    btnPray.gameObject.SetActive(true);
                    // Two scale tweens are started on the same button in succession, to 1.3 and
                    // then back to 1.0.
                    TweenScale.Begin(btnPray.gameObject, 0.2f, new Vector3(1.3f, 1.3f, 1.0f));
                    TweenScale.Begin(btnPray.gameObject, 0.2f, new Vector3(1.0f, 1.0f, 1.0f));
                }
                else if(proxy.getFlashCardInfoDown.isPrayed == 0)
                {
                    btnPray.gameObject.SetActive(false);
                }
            }
            else
            {
                btnPray.gameObject.SetActive(false);
            }
            //当前时间 < 可以领取的时间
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
            // Reached when the template table has no entry for the id; the panel keeps its
            // previous contents.
            Debug.LogError("闪卡表中没有响应的数据");
        }
    }

    /// <summary>
    /// 更新当前时间 < 可以领取的时间
    /// </summary>
    public void _UpdateLessThanTargetDays(int cardId)
    {
        //这种状态不需要钻石开卡
        if (proxy.IsLessThanTargetDays() || (_leftTime > 0 && QTEManager.Instance.HasFashCard()))
        {
            //钻石背景
            objDiamond.SetActive(false);
            //永久持有闪卡
            txtUseForever.gameObject.SetActive(false);
            //领取后才能显示“查看描述按钮”
            if (proxy.CanRecvCard(cardId))
            {
                btnShow.gameObject.SetActive(true);
            }
            else
            {
                btnShow.gameObject.SetActive(false);
            }

            //当前有闪卡待领取
            if (proxy.getFlashCardInfoDown.id != 0)
            {
                btnGetFlashCard.gameObject.SetActive(false);
                //只有正在领取的是指定的闪卡的时候才开启倒计时
                if (cardId == proxy.getFlashCardInfoDown.id)
                {
                    objTime.SetActive(true);
                    
                    // isStartCoroutine is set by CountDown itself, so this guard stops a second
                    // countdown from starting when the panel is redrawn.
                    if (!proxy.isStartCoroutine)
                    {
                        StartCoroutine(CountDown());
                    }
                        
                }
                else
                {
                    // Viewing a card other than the held one zeroes the cached remaining time and
                    // hides the timer.
                    proxy.FlashCardLeftTime = 0;
                    objTime.SetActive(false);
                }
            }
            //当前没有闪卡可以领取
            else if (proxy.getFlashCardInfoDown.id == 0)
            {
                objTime.SetActive(false);
                proxy.FlashCardLeftTime = 0;
                
                //判断当前卡是否可领
                if (proxy.CanRecvCard(cardId))
                {
                    btnGetFlashCard.gameObject.SetActive(true);
                }
                else
                {
                    btnGetFlashCard.gameObject.SetActive(false);
                }
                // The button label comes from the localization table under the receive key, as
                // opposed to the buy key used after the target days.
                txtBtnGetFC.text = Basic.Managers.OTManager.Get("flashCardRecv");
            }
            
        }
    }


    /// <summary>
    ///  当前时间 = 可以领取的时间
    /// </summary>
    /// <param name="cardId"></param>
    public void _UpdateInTargetDays(int cardId)
    {
        // On the target day nothing costs diamonds and no timer shows. Only the held card gets the
        // permanent-ownership label and the detail button.
        if (proxy.IsEqualToTargetDays())
        {
            objDiamond.SetActive(false);
            txtUseForever.gameObject.SetActive(false);
            objTime.SetActive(false);
            proxy.FlashCardLeftTime = 0;
            if (proxy.getFlashCardInfoDown.id != 0)
            {
                btnGetFlashCard.gameObject.SetActive(false);
                //当前有闪卡待领取,并且ID对应
                if (cardId == proxy.getFlashCardInfoDown.id) 
                {
                    txtUseForever.gameObject.SetActive(true);
                    btnShow.gameObject.SetActive(true);
                }
                else
                {
                    txtUseForever.gameObject.SetActive(false);
                    btnShow.gameObject.SetActive(false);
                }
            }
            else if (proxy.getFlashCardInfoDown.id == 0)
            {
                // With no card held, both the detail and get buttons appear exactly when
                // CanRecvCard allows the card.
                if (proxy.CanRecvCard(cardId))
                {
                    btnShow.gameObject.SetActive(true);
                }
                else
                {
                    btnShow.gameObject.SetActive(false);
                }
                //判断当前卡是否可领
                if (proxy.CanRecvCard(cardId))
                {
                    btnGetFlashCard.gameObject.SetActive(true);
                }
                else
                {
                    btnGetFlashCard.gameObject.SetActive(false);
                }
                txtBtnGetFC.text = Basic.Managers.OTManager.Get("flashCardRecv");
            }
        }
    }

    /// <summary>
    /// 当前时间 > 可以领取的时间
    /// </summary>
    public void _UpdateLargerThanTargetDays(int cardId)
    {
        // Past the target days, a held card blocks buying. Without one, every card shows its
        // diamond price and a buy button.
        if (proxy.IsLargerThanTargetDays())
        {
            objTime.SetActive(false);
            proxy.FlashCardLeftTime = 0;
            txtUseForever.gameObject.SetActive(false);
            
            //当前有闪卡领取
            if (proxy.getFlashCardInfoDown.id != 0)
            {
                objDiamond.SetActive(false);
                btnGetFlashCard.gameObject.SetActive(false);
                  
                //当前有闪卡待领取,并且ID对应
                if (cardId == proxy.getFlashCardInfoDown.id) 
                {
                    txtUseForever.gameObject.SetActive(true);
                    btnShow.gameObject.SetActive(true);
                }
                else
                {
                    txtUseForever.gameObject.SetActive(false);
                    btnShow.gameObject.SetActive(false);
                }
            }
            //当前没有闪卡领取
            else
            {
                objDiamond.SetActive(true);
                btnShow.gameObject.SetActive(true);
                // The price shown here is the same template value that _OnClickGetFlashCard later
                // compares against the player's diamonds.
                txtDiamondNum.text = flashCardTplItem.price.ToString();
                btnGetFlashCard.gameObject.SetActive(true);
                txtBtnGetFC.text = Basic.Managers.OTManager.Get("flashCardBuy");
            }
        }
    }
    /// <summary>
    /// 倒计时
    /// </summary>
    /// <returns></returns>
    IEnumerator CountDown()
    {
        // Marks the countdown as running in the shared proxy, so UpdateFlashCardPanel stops
        // overwriting _leftTime and no second coroutine starts.
        proxy.isStartCoroutine = true;
        bool running = true;
        while (running)
        {
            // Hiding the time label's own object ends the countdown on the next pass and zeroes
            // the cached time. Hiding only its parent objTime does not change activeSelf.
            if (!txtLeftTime.gameObject.activeSelf)
            {
                proxy.FlashCardLeftTime = 0;
                running = false;
                yield break;
            }
            if (_leftTime > 0)
            {
                // Entries 1 to 3 of the returned array are displayed, while entry 0 is not.
                int[] DHMS = TimeManager.instance.CalculateCountDown(_leftTime);
                txtLeftTime.text = TimeManager.instance.ChangeTimeToString(DHMS[1], DHMS[2], DHMS[3]);
                yield return new WaitForSeconds(1f);
                _leftTime--;
                // The cached value is the sum of the three displayed fields as they were before
                // the decrement. It is nonzero while any of them is nonzero, and it is not a count
                // of seconds.
                proxy.FlashCardLeftTime = DHMS[1] + DHMS[2] + DHMS[3];
            }
            else if (_leftTime == 0)
            {
                running = false;
                // Setting -1 marks the expired state that GetFlashCardMsg checks before
                // re-requesting info, and the notification asks listeners to refresh the panel.
                proxy.FlashCardLeftTime = -1;
                Facade.Instance.SendNotification("CHANGE_TIME_UPDATE_PANEL");
                yield break;
            }
        }
    }

    //购买闪卡后的特效
    public void ShowFxAfterBuyCard(int cardId)
    {
        int index = proxy.GetIndexById(cardId);
        Pool.GetComponent<FlashCardItem>(phalanx.items[index]).ShowBuyCardFx();
        // The buy effect plays for 1.5 seconds before ShowFlashCardDetail hides it and opens the
        // detail view.
        StartCoroutine(ShowFlashCardDetail(cardId));
    }
    IEnumerator ShowFlashCardDetail(int cardId)
    {
        yield return new WaitForSeconds(1.5f);
        int index = proxy.GetIndexById(cardId);
        // The 3D UI layer is enabled before the detail notification, matching the order in
        // _OnClickBtnShow.
        Scene.Instance.SetUILayer3DActive(true);
        Pool.GetComponent<FlashCardItem>(phalanx.items[index]).HideBuyCardFx();

        Facade.Instance.SendNotification("SHOW_DETAIL_FLASH_CARD", cardId);
    }


    //领取闪卡按钮
    private byte buyType = 0;
    void _OnClickGetFlashCard(GameObject go)
    {
        //只能领取，不能购买
        if (proxy.IsLessThanTargetDays())
        {
            // Before the target days a card can only be received, and only when none is held. This
            // path sends the request at once, without a confirmation dialog.
            if (proxy.getFlashCardInfoDown.id == 0)
            {
                buyType = 1;
                proxy.RecvOrBuyFlashCard(flashCardTplItem.id, buyType);
            }
        }
        //当前时间 == 新一张卡片的领取时间
        else if (proxy.IsEqualToTargetDays())
        {
            buyType = 1;
            // Card effects are hidden before any dialog opens; the same notification precedes each
            // dialog or alert below.
            Facade.Instance.SendNotification("HIDE_FLASH_CARD_FX");
            GameObject obj = Pool.GetUI("GUI_Notify");
            Notify notifyInfo = Pool.GetComponent<Notify>(obj);
            // On the target day a receive is offered through a confirmation dialog whether or not
            // a card is already held.
            notifyInfo.SetNotify(Basic.Managers.OTManager.Get("OnlyCanRecvOrBuyOneGodness"), ()=>{proxy.RecvOrBuyFlashCard(flashCardTplItem.id, buyType);});
        }
        //当前时间 > 可以领取卡的时间
        else if (proxy.IsLargerThanTargetDays())
        {
            //如果还没有闪卡
            if (proxy.getFlashCardInfoDown.id == 0)
            { 
                //墨幻币不够
                if (PlayerManager.me.playerDiamond < flashCardTplItem.price)
                {
                    Facade.Instance.SendNotification("HIDE_FLASH_CARD_FX");
                    Pool.GetUI<Alert>("GUI_Alert",true).ShowDiamondNotEnough(string.Empty);
                }
                else
                {
                    buyType = 2;
                    Facade.Instance.SendNotification("HIDE_FLASH_CARD_FX");
                    GameObject obj = Pool.GetUI("GUI_Notify");
                    Notify notifyInfo = Pool.GetComponent<Notify>(obj);
                    notifyInfo.SetNotify(Basic.Managers.OTManager.Get("OnlyCanRecvOrBuyOneGodness"), ()=>{proxy.RecvOrBuyFlashCard(flashCardTplItem.id, buyType);});
                }
            }
        }
    }
    //祈祷
    void _OnClickPray(GameObject go)
    {
        if (proxy.getFlashCardInfoDown.id != 0)
        {
            // The id is stored in a local, so the pray callback sends the card shown at click time
            // even if the panel later moves to another card.
            int kaFaId = flashCardTplItem.id;
            if (kaFaId == proxy.getFlashCardInfoDown.id)
            {
                Facade.Instance.SendNotification("HIDE_FLASH_CARD_FX");
                GameObject obj = Pool.GetUI("GUI_Notify");
                string temp = Basic.Managers.OTManager.Get("PrayTitle");
                if (flashCardTplItem.reward.Length > 0)
                {
                    bool hasAll = false;
                    for (int i = 0; i < flashCardTplItem.reward.Length; i++)
                    {
                        int goodsId = flashCardTplItem.reward[i].goodsId;
                        GoodsEntity ge = ItemManager.instance.GetGoodsEntity(goodsId);
                        bool hasOne = false;
                        // QTE rewards are named with the lost-QTE prefix only when the player's
                        // QTE list lacks that id. All other rewards are always named.
                        if (ge.type == SettlementType.QTE)
                        {
                            int qteId = ge.subtype;
                            hasOne = Array.Exists(QTEManager.Instance.allQteIds, x => x == qteId);
                            hasAll = hasAll && hasOne;
                            if (!hasOne)
                                temp += Basic.Managers.OTManager.Get("LostQTE")+"\""+ge.goods_name+"\",";
                        }
                        else {
                            temp += ge.goods_name + ",";}
                    }
                    // Drops the last character of the message, the trailing comma left by the
                    // loop.
                    temp = temp.Substring(0,temp.Length-1);
                   
                }
                Notify notifyInfo = Pool.GetComponent<Notify>(obj);
                notifyInfo.SetNotify(temp,()=>{proxy.SentPrayMsg(kaFaId);});
            }
            else
            {
                // Shown when the held card differs from the one being viewed; the outer else
                // covers no card held at all.
                Hint.Show(Basic.Managers.OTManager.Get("Needed_Recv_Or_Buy_Flash_Card"));
            }
        }
        else
        {
            Hint.Show(Basic.Managers.OTManager.Get("Needed_Recv_Or_Buy_Flash_Card"));
        }
    }
    //帮助，点击弹出的帮助界面右键关闭
    void _OnClickBtnHelp(GameObject go)
    {
        // The help panel is opened purely through a facade notification carrying true.
        Facade.Instance.SendNotification("SHOW_HELP_PANEL",true);
    }
    //查看描述
    void _OnClickBtnShow(GameObject go)
    {
        Scene.Instance.SetUILayer3DActive(true);
        // Opens the detail view for the last card drawn by UpdateFlashCardPanel, after enabling
        // the 3D UI layer it needs.
        Facade.Instance.SendNotification("SHOW_DETAIL_FLASH_CARD", flashCardTplItem.id);
    }

    void OnDisable()
    {
        // Mirrors OnEnable one for one, so each handler is removed exactly once per enable.
        Pool.GetComponent<UIEventListener>(btnGetFlashCard.gameObject).onClick -= _OnClickGetFlashCard;
        Pool.GetComponent<UIEventListener>(btnPray.gameObject).onClick -= _OnClickPray;
        Pool.GetComponent<UIEventListener>(btnHelp.gameObject).onClick -= _OnClickBtnHelp;
        Pool.GetComponent<UIEventListener>(btnShow.gameObject).onClick -= _OnClickBtnShow;
    }
}
