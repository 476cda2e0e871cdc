/*
 * Holds the player's QTE skills and the one in use, filled from the server replies that Init
 * starts listening for, along with the flash card days and card info. The QTE table rows are read
 * through TPLManager, and their probability and hurt fields are "key:value" text that one parser
 * reads for a turn id or fight type. Init registers the listeners once, and Clear removes them and
 * resets every field so Init can register again.
 */
using System;
using System.Collections.Generic;
using Basic.Managers;
using Basic.Net.Protocol;
using NetProtocol;

// QTE skills: the owned ones and the one in use (14000, set by 14001), the flash card days and card, the QTE table.
public class QTEManager
{
    private static QTEManager _instance = new QTEManager();
    public static QTEManager Instance { get { return _instance; } }

    /// <summary>
    /// Cleared with the rest on Clear.
    /// </summary>
    public bool IsDrag;
    public byte[] allQteIds = new byte[0];
    public int usingQteID;
    public GetFlashCardDaysDown getFlashCardDaysDown = new GetFlashCardDaysDown();
    public GetFlashCardInfoDown GetFlashCardInfoDown;
    /// <summary>
    /// Keeps Init from adding the listeners twice; Clear resets it.
    /// </summary>
    private bool _inited;

    public void Init()
    {
        if (_inited) return;
        _inited = true;
        ProtocolManager.AddListener<PtAction<GetQteSkillData>>((int)Protocols.GET_QTE_SKILL, _OnQteSkills);
        ProtocolManager.AddListener<PtAction<SetQteSkillDown>>((int)Protocols.SET_QTE_SKILL, _OnQteSkillSet);
        ProtocolManager.AddListener<PtAction<GetFlashCardDaysDown>>((int)ProtocolCmd.GET_FLASH_CARD_DAYS, _OnFlashCardDays);
    }

    public void Clear()
    {
        ProtocolManager.RemoveListener<PtAction<GetQteSkillData>>((int)Protocols.GET_QTE_SKILL, _OnQteSkills);
        ProtocolManager.RemoveListener<PtAction<SetQteSkillDown>>((int)Protocols.SET_QTE_SKILL, _OnQteSkillSet);
        ProtocolManager.RemoveListener<PtAction<GetFlashCardDaysDown>>((int)ProtocolCmd.GET_FLASH_CARD_DAYS, _OnFlashCardDays);
        _inited = false;
        allQteIds = new byte[0];
        usingQteID = 0;
        getFlashCardDaysDown = new GetFlashCardDaysDown();
        GetFlashCardInfoDown = null;
        IsDrag = false;
    }

    public QteTplItem GetQteTplItem(int id)
    {
        var items = TPLManager.instance.qteTplItems;
        return items == null ? null : Array.Find(items, q => q.id == id);
    }

    public bool HasFashCard()
    {
        // A card counts only with info present, a non-zero id and time left.
        return GetFlashCardInfoDown != null && GetFlashCardInfoDown.id != 0 && GetFlashCardInfoDown.LeftTime > 0;
    }

    public bool JudgeQTEId(byte id)
    {
        // JudgeQTEId and IsQTECanUse give the same answer, one for a byte id and one for an int
        // id.
        return Array.IndexOf(allQteIds, id) >= 0;
    }

    public bool IsQTECanUse(int id)
    {
        return Array.Exists(allQteIds, q => q == id);
    }

    public bool IsLockedQTEId(int id)
    {
        // True only for the skill in use right now.
        return usingQteID == id;
    }

    // the flash card days add to the QTE chance
    public int GetServerDayQteProbablity()
    {
        // Gives 0 before the reply has arrived.
        return getFlashCardDaysDown != null ? getFlashCardDaysDown.day : 0;
    }

    // "key:value" pairs of the row (str_probability); the value for the key (a turn id or a fight type)
    public int GetQteProbability(QteTplItem item, object key)
    {
        // The key may be any value Convert.ToInt32 accepts, such as an int or an enum.
        return item == null ? 0 : _Lookup(item.str_probability, Convert.ToInt32(key));
    }

    public int GetQteHurt(QteTplItem item, object key)
    {
        return item == null ? 0 : _Lookup(item.str_hurt, Convert.ToInt32(key));
    }

    public int GetQteSuperHurt(QteTplItem item, object key)
    {
        return item == null ? 0 : _Lookup(item.str_super_hurt, Convert.ToInt32(key));
    }

    private static int _Lookup(string pairs, int key)
    {
        if (string.IsNullOrEmpty(pairs)) return 0;
        int plain;
        // A field holding just one number applies to every key: "40" gives 40 whatever is asked.
        if (int.TryParse(pairs.Trim(), out plain)) return plain;
        // Pairs may be split by comma, semicolon or bar. Example: "1:30,2:50" asked for 2 gives
        // 50, and asked for 3 gives 0.
        foreach (var part in pairs.Split(new[] { ',', ';', '|' }, StringSplitOptions.RemoveEmptyEntries))
        {
            var kv = part.Split(':');
            int k, v;
            // A malformed pair is skipped rather than stopping the search.
            if (kv.Length == 2 && int.TryParse(kv[0].Trim(), out k) && k == key && int.TryParse(kv[1].Trim(), out v)) return v;
        }
        return 0;
    }

    private void _OnQteSkills(int errCode, GetQteSkillData down = null)
    {
        if (errCode != 0 || down == null) return;
        // A reply with no list leaves an empty one, so the lookups never meet null.
        allQteIds = down.qtes ?? new byte[0];
        usingQteID = down.usingQte;
    }

    // the QTE skill locked in (the one the fight offers); the holy hall shows it
    private void _OnQteSkillSet(int errCode, SetQteSkillDown down = null)
    {
        if (errCode != 0 || down == null) return;
        usingQteID = down.usingQteId;
        // The panel is told to refresh only after the id is stored.
        PureMVC.Patterns.Facade.Instance.SendNotification(LostQteNotes.UPDATE_LOST_QTE_PANEL);
    }

    private void _OnFlashCardDays(int errCode, GetFlashCardDaysDown down = null)
    {
        if (errCode != 0 || down == null) return;
        // The reply object itself is kept, and the flash card icon is told to update.
        getFlashCardDaysDown = down;
        EventManager.instance.DispatchEvent(this, "UPDATE_FLASHCARD_ICON");
    }
}
