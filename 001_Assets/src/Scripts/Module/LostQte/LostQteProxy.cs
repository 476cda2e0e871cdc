/*
 * Keeps flash-card state for the LostQte module and exchanges it with the server. Its send methods
 * issue requests, and the replies arrive through listeners added in OnRegister and removed in
 * OnRemove. The flash-card info reply is cached, shared with QTEManager and, while the skill panel
 * is open, turned into an INIT_FLASH_CARD_PANEL note; buy and pray replies also become panel
 * notes. Which card is shown depends on the day count in QTEManager.getFlashCardDaysDown compared
 * with a target of 7. Below the target, ids come from that day's seven-days template row; at or
 * above it, a fixed id is used.
 */
using System;
using UnityEngine;
using PureMVC.Patterns;
using Basic;
using Basic.Managers;
using Basic.Net.Protocol;
using Basic.ProtoBuf;
class LostQteProxy : Proxy
{
    public new static string NAME = "LostQteProxy";
    public static string QUERY_LOST_QTE = "QUERY_LOST_QTE";

    public int FlashCardLeftTime = -1;

    private NetProtocol.GetFlashCardInfoDown _getFlashCardInfoDown;
    /// <summary>
    /// This array is filled only by GetShowCardIds. It is null until then, and GetIndexById passes
    /// it to Array.Exists, which throws on null.
    /// </summary>
    private int[] _allCardsId;

    private const int targetDay = 7;
    private bool _isStartCoroutine = false;
    /// <summary>
    /// Once the shift in GetShowCardIds has been applied, this flag stops later calls from cloning
    /// or shifting the array again.
    /// </summary>
    private bool isCalculated = false;


    public LostQteProxy()
        : base(NAME)
    {
    }

    public FlashCardTplItem[] FlashCardTplItems
    {
        get { return TPLManager.instance.flashCardTplItems; }
    }

    public NetProtocol.GetFlashCardInfoDown getFlashCardInfoDown
    {
        get { return _getFlashCardInfoDown; }
    }
    public int[] allCardsId
    {
        get { return _allCardsId; }
    }

    public bool isStartCoroutine
    {
        get { return _isStartCoroutine; }
        set { _isStartCoroutine = value; }
    }


    
    public override void OnRegister()
    {
        ProtocolManager.AddListener<PtAction<NetProtocol.GetFlashCardInfoDown>>((int)Protocols.GET_FLASH_CARD_INFO, _OnDealFlashCardInfo);
        ProtocolManager.AddListener<PtAction<NetProtocol.RecvFlashCardMsgDown>>((int)Protocols.RECV_FLASH_CARD_MSG, _OnDealBuyFlashCard);
        ProtocolManager.AddListener((int)Protocols.PRAY_FLASH_CARD, _OnDealPray);
    }

    /// <summary>
    /// Handles the reply to RecvOrBuyFlashCard. It acts only on error code 0 with a body, and only
    /// when the day count is 7 or more; then it asks the mediator to play the purchase effects for
    /// args.id.
    /// </summary>
    private void _OnDealBuyFlashCard(int errCode, NetProtocol.RecvFlashCardMsgDown args = null)
    {
        if (errCode == 0 && args != null)
        {
            if (IsEqualToTargetDays() || IsLargerThanTargetDays())
            {
                SendNotification(LostQteNotes.SHOW_FX_AFTER_BUY_SUCCESS, args.id);
            } 
        }
    }

    public void GetShowCardIds()
    {
        // This is the row count, so index-1 selects the last seven-days row.
        int index = TPLManager.instance.sevenDaysTplItems.Length;

        if (index > 0 && TPLManager.instance.sevenDaysTplItems[index-1] != null)
        {
            if (!isCalculated)
            {
                // The card ids are cloned so that the shift below changes this copy and not the
                // template row.
                _allCardsId = (int[])TPLManager.instance.sevenDaysTplItems[index-1].flashCardIds.Clone();
            }
            // For example, with a day count of 3 and last-row ids {6,7,8}, the array becomes
            // {1,2,3} and the flag is set. At a day count of 7 or more the flag stays false, so
            // each call re-clones the unshifted ids. An empty row also leaves the flag false.
            if (IsLessThanTargetDays()  && !isCalculated)
            {
                for (int i = 0; i < _allCardsId.Length; i++)
                {
                    _allCardsId[i]-=5;
                    isCalculated = true;
                }
            }
        }
    }
    /// <summary>
    /// args[0] carries the reply's error code and must be a boxed int, or the cast throws.
    /// </summary>
    private void _OnDealPray(params object[] args)
    {
        if ((int)args[0] == 0)
        {
            Hint.Show(OTManager.Get("praySuccess"));
            if (_getFlashCardInfoDown != null)
            {
                // This sets isPrayed to 0 on the cached info reply instead of requesting fresh
                // info, then asks the panel to refresh for the card id in that reply. If no info
                // has been cached yet, only the hint is shown.
                _getFlashCardInfoDown.isPrayed = 0;
                SendNotification(LostQteNotes.UPDATE_FLASH_CARD_PANEL, _getFlashCardInfoDown.id);
            }
        }
    }

    

    private void _OnDealFlashCardInfo(int errCode, NetProtocol.GetFlashCardInfoDown args = null)
    {
        if (errCode == 0)
        {
            _getFlashCardInfoDown = args;
            // The reply is shared with QTEManager and the icon event is dispatched before the
            // panel check, so the icon updates even when the skill panel is closed.
            QTEManager.Instance.GetFlashCardInfoDown = _getFlashCardInfoDown;
            EventManager.Dispatch(QTEManager.Instance, "UPDATE_FLASHCARD_ICON");

            // Without an open skill panel no INIT note is sent, because the mediator's handler
            // looks up the flash-card panel under that skill panel.
            if (UIUtil.GetPanel<HollySkillPanel>() == null)
            {
                return;
            }


            // A nonzero id from the server is shown as is. An id of 0 falls back to the day-based
            // card from CardIdWithOutBuy, and no note is sent when that returns -1.
            if (_getFlashCardInfoDown.id != 0)
            {
                
                SendNotification(LostQteNotes.INIT_FLASH_CARD_PANEL, _getFlashCardInfoDown.id);
            }else if (_getFlashCardInfoDown.id == 0 && CardIdWithOutBuy() != -1)
            {
                SendNotification(LostQteNotes.INIT_FLASH_CARD_PANEL, CardIdWithOutBuy());
            }

        }
    }

    /// <summary>
    /// This matches InitCardId's branch for an id of 0. Below 7 days it returns the first id in
    /// that day's row. At 7 or more it returns the fixed id 6. It returns -1 only if no row, not
    /// even the id-8 fallback, is found.
    /// </summary>
    private int CardIdWithOutBuy()
    {
        int dayNum = QTEManager.Instance.getFlashCardDaysDown.day;
        if (IsLessThanTargetDays())
        {
            if (GetSevenDaysMsgFromTPL(dayNum) != null)
            {
                return GetSevenDaysMsgFromTPL(dayNum).flashCardIds[0];
            }
            else
            {
                Debug.LogError("proxy 七天表中没有相对应的数据");
                return -1;
            }
        } else if (IsEqualToTargetDays() || IsLargerThanTargetDays())
        {
            return 6;
        }

        return -1;
    }

    /// <summary>
    /// Returns the position of cardId in _allCardsId, or -1 if it is absent. GetShowCardIds must
    /// have run first.
    /// </summary>
    public int GetIndexById(int cardId)
    {
        if (Array.Exists(_allCardsId, (int x) => { return x == cardId; }))
        {
            return Array.FindIndex(_allCardsId, (int x) => { return x == cardId; });
        }

        return -1;
    }

    /// <summary>
    /// The localized name, desc and func strings are written onto the shared template item itself
    /// on every call. Keys follow the pattern "cfg_tpl_flash_&lt;id&gt;_name"; for id 3 that gives
    /// "cfg_tpl_flash_3_name". It returns null when no template has the id.
    /// </summary>
    public FlashCardTplItem GetFlashCardMsgFromTPL(int Id)
    {
        if (Array.Find(TPLManager.instance.flashCardTplItems, (FlashCardTplItem x) => { return x.id == Id; }) != null)
        {
            FlashCardTplItem flashCardTplItem = Array.Find(TPLManager.instance.flashCardTplItems, (FlashCardTplItem x) => { return x.id == Id; });
            flashCardTplItem.name = OTManager.Get("cfg_tpl_flash_" + flashCardTplItem.id + "_name");
            flashCardTplItem.desc = OTManager.Get("cfg_tpl_flash_" + flashCardTplItem.id + "_desc");
            flashCardTplItem.func = OTManager.Get("cfg_tpl_flash_" + flashCardTplItem.id + "_fun");
            return flashCardTplItem;
        }
        return null;
    }

    /// <summary>
    /// 获取七天表
    /// </summary>
    public SevenDaysTplItem GetSevenDaysMsgFromTPL(int DayNum)
    {
        // Returns the row whose id equals the day number. If none matches, it falls back to the
        // row with id 8, and returns null only when that row is missing too.
        if (Array.Find(TPLManager.instance.sevenDaysTplItems, (SevenDaysTplItem x) => { return x.id == DayNum; }) != null)
        {
            return Array.Find(TPLManager.instance.sevenDaysTplItems, (SevenDaysTplItem x) => { return x.id == DayNum; });
        }
        return Array.Find(TPLManager.instance.sevenDaysTplItems, (SevenDaysTplItem x) => { return x.id == 8; });
    }

    /// <summary>
    /// Returns -1 until an info reply has been cached. After that it returns the reply's id when
    /// nonzero; otherwise it makes the same day-based choice as CardIdWithOutBuy.
    /// </summary>
    public int InitCardId()
    {
        if (_getFlashCardInfoDown != null)
        {
            int id = _getFlashCardInfoDown.id;
            int dayNum = QTEManager.Instance.getFlashCardDaysDown.day;

            if (id != 0)
            {
                return id;
            }
            else if (IsLessThanTargetDays())
            {
                if (GetSevenDaysMsgFromTPL(dayNum) != null)
                {
                    return GetSevenDaysMsgFromTPL(dayNum).flashCardIds[0];
                }
                else
                {
                    Debug.LogError("proxy 七天表中没有相对应的数据");
                    return -1;
                }
            } else if (IsEqualToTargetDays() || IsLargerThanTargetDays())
            {
                return 6;
            }
        }
        return -1;
    }

    public bool IsLessThanTargetDays()
    {
        // Each of these three checks reads QTEManager's day reply on every call, so
        // getFlashCardDaysDown must already be set or they throw NullReferenceException.
        if (QTEManager.Instance.getFlashCardDaysDown.day < targetDay)
        {
            return true;
        }
        return false;
    }
    public bool IsEqualToTargetDays()
    {
        if (QTEManager.Instance.getFlashCardDaysDown.day == targetDay)
        {
            return true;
        }
        return false;
    }
    public bool IsLargerThanTargetDays()
    {
        if (QTEManager.Instance.getFlashCardDaysDown.day > targetDay)
        {
            return true;
        }
        return false;
    }
    public bool CanRecvCard(int cardId)
    {
        // This checks today's row, or the id-8 fallback row. If neither exists, the lookup returns
        // null and reading flashCardIds throws.
        if (Array.Exists(GetSevenDaysMsgFromTPL(QTEManager.Instance.getFlashCardDaysDown.day).flashCardIds, (int x) => { return x == cardId; }))
        {
            return true;
        }
        return false;
    }
    public string GetCardNameByCardId(int cardId)
    {
        // The iconId is used by FlashCardItem as a sprite name. Array.Find returns null for an
        // unknown id, so reading iconId then throws.
        return Array.Find(TPLManager.instance.flashCardTplItems, (FlashCardTplItem x) => { return x.id == cardId; }).iconId;
    }
    public void RecvOrBuyFlashCard(int cardId, byte buyType)
    {
        // The server's reply is handled by _OnDealBuyFlashCard.
        ProtocolManager.Send((int)Protocols.RECV_FLASH_CARD_MSG, new NetProtocol.RecvFlashCardMsgUp {id = cardId,type=buyType});
    }
    public void GetFlashCardInfo()
    {
        // The server's reply is handled by _OnDealFlashCardInfo.
        ProtocolManager.Send((int)Protocols.GET_FLASH_CARD_INFO, null);
    }
    public void SentPrayMsg(int cardId)
    {
        // The server's reply is handled by _OnDealPray.
        ProtocolManager.Send((int)Protocols.PRAY_FLASH_CARD, new NetProtocol.PrayFlashCardUp { id = cardId });
    }

    /// <summary>
    /// 设置QTE技能
    /// </summary>
    /// <param name="id">QTE技能ID</param>
    public void SetQTESkill(byte id)
    {
        ProtocolManager.Send((int)Protocols.SET_QTE_SKILL, new NetProtocol.SetQteSkillUp { usingQte = id });
    }

    /// <summary>
    /// 请求当前队长使用的qte技能和 qte技能信息
    /// </summary>
    public void UpdateQTESkill()
    {
        ProtocolManager.Send((int)Protocols.GET_QTE_SKILL, null);
    }

    public override void OnRemove()
    {
        // Each removal passes the same generic type, protocol and handler as in OnRegister, so the
        // listener added there is the one detached.
        ProtocolManager.RemoveListener<PtAction<NetProtocol.GetFlashCardInfoDown>>((int)Protocols.GET_FLASH_CARD_INFO, _OnDealFlashCardInfo);
        ProtocolManager.RemoveListener<PtAction<NetProtocol.RecvFlashCardMsgDown>>((int)Protocols.RECV_FLASH_CARD_MSG, _OnDealBuyFlashCard);
        ProtocolManager.RemoveListener((int)Protocols.PRAY_FLASH_CARD, _OnDealPray);
    }
}
