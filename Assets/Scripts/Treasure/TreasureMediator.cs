/*
 * Keeps one reference per treasure panel. A SHOW notification takes the panel from the pool, and
 * some also send a request (39001 for mine data, 39012 for defence records). A HIDE recycles the
 * panel and clears the field. Server replies update TreasureManager.Instance and then only the
 * panels that are open. Team set and team reset replies both lead to a new 39001 request, so every
 * mine change comes back through _OnMineTreasureData. _minesShown picks a partial or a full
 * redraw, and _rewardRecordId carries the record id from the reward alert to the reward-taken
 * reply.
 */
using System.Collections.Generic;
using Basic.Managers;
using Basic.Net.Protocol;
using NetProtocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

// Opens and closes the treasure (mine plunder) panels.
public class TreasureMediator : Mediator
{
    /// <summary>
    /// Passed to the base constructor; "new" hides the base Mediator's own NAME.
    /// </summary>
    public static new string NAME = "TreasureMediator";

    public TreasurePanel _treasurePanel;
    private TreasureRulePanel _rulePanel;
    private TreasureRecordPanel _recordPanel;
    private TreasureSelectPanel _selectPanel;
    private TreasureMineTeamPanel _mineTeamPanel;
    private TreasureDefTeamPanel _defTeamPanel;
    private TreasureDefRewardAlert _defRewardAlert;
    private ExchangeEnergyBread _exchangeEnergyBread;
    private TreasureInviteAlert _inviteAlert;
    private TreasureInvitePanel _invitePanel;
    private TreasureTypePanel _typePanel;
    /// <summary>
    /// True once a mine-data reply has been drawn on the open treasure panel; SHOW_TREASUREPANEL
    /// resets it so the first reply redraws everything.
    /// </summary>
    private bool _minesShown;
    /// <summary>
    /// Set by SHOW_TREASUREDEFREWARD and read when the 39011 reply arrives, since that reply has no
    /// body.
    /// </summary>
    private long _rewardRecordId;

    public TreasureMediator() : base(NAME)
    {
    }

    public override void OnRegister()
    {
        // Each listener here has a matching RemoveListener in OnRemove with the same type and
        // code.
        ProtocolManager.AddListener<PtAction<MineTreasureData>>(39001, _OnMineTreasureData);
        ProtocolManager.AddListener<PtAction<PlunderTreasureData>>(39003, _OnPlunderTreasureData);
        ProtocolManager.AddListener<PtAction>(NetCmd.CS_MINETEAM, _OnTreasureChanged);
        ProtocolManager.AddListener<PtAction>(NetCmd.CS_RESETMINETEAM, _OnTreasureChanged);
        ProtocolManager.AddListener<PtAction<DefRecordData>>(39012, _OnDefRecordData);
        ProtocolManager.AddListener<PtAction>(39011, _OnDefRewardTaken);
    }

    public override void OnRemove()
    {
        ProtocolManager.RemoveListener<PtAction<MineTreasureData>>(39001, _OnMineTreasureData);
        ProtocolManager.RemoveListener<PtAction<PlunderTreasureData>>(39003, _OnPlunderTreasureData);
        ProtocolManager.RemoveListener<PtAction>(NetCmd.CS_MINETEAM, _OnTreasureChanged);
        ProtocolManager.RemoveListener<PtAction>(NetCmd.CS_RESETMINETEAM, _OnTreasureChanged);
        ProtocolManager.RemoveListener<PtAction<DefRecordData>>(39012, _OnDefRecordData);
        ProtocolManager.RemoveListener<PtAction>(39011, _OnDefRewardTaken);
    }

    private void _OnMineTreasureData(int errCode, MineTreasureData down = null)
    {
        if (errCode != 0 || down == null) return;
        // The old data counts only if it was already drawn on this panel; otherwise null makes
        // _SameMines fail and forces the full rebuild.
        MineTreasureData shown = _minesShown ? TreasureManager.Instance.meTreasureData : null;
        TreasureManager.Instance.meTreasureData = down;
        // the panel rebuilds its pages only when the mines change (a plunder's result stays on its page)
        if (_treasurePanel != null && _SameMines(shown, down))
        {
            // Example: the same three mine ids in the same order, each with as many teams as
            // before, redraw only energy bread and research cost. One more team at any mine means
            // UpdateTreasurePanel.
            _treasurePanel.UpdateEnergyBread();
            _treasurePanel.UpdateResearchCost();
        }
        else if (_treasurePanel != null) _treasurePanel.UpdateTreasurePanel();
        // With no panel open, the next reply after one opens rebuilds fully.
        _minesShown = _treasurePanel != null;
        // The exchange window is redrawn after the data is stored, whether or not the treasure
        // panel is open.
        if (_exchangeEnergyBread != null) _exchangeEnergyBread.UpdatePanel();
    }

    private static bool _SameMines(MineTreasureData a, MineTreasureData b)
    {
        // Matches mines by index, so order counts, and compares only ids and team counts, not team
        // contents. Null old data or a null array counts as changed.
        if (a == null || a.mineDatas == null || b.mineDatas == null || a.mineDatas.Length != b.mineDatas.Length) return false;
        for (int i = 0; i < a.mineDatas.Length; i++)
            if (a.mineDatas[i].id != b.mineDatas[i].id || a.mineDatas[i].teamDatas.Length != b.mineDatas[i].teamDatas.Length) return false;
        return true;
    }

    private void _OnPlunderTreasureData(int errCode, PlunderTreasureData down = null)
    {
        // Dispatched before the error check, so the research effect is hidden on failed replies
        // too.
        EventManager.instance.DispatchEvent(TreasureManager.Instance, TreasureManager.SHOWORHIDERESEARCHEFFECT, false);
        if (errCode != 0 || down == null) return;
        // Kept so that SHOW_TREASUREDEFTEAMPANEL can later pick a defending team from it.
        TreasureManager.Instance.nowPlunderTreasure = down;
        if (_treasurePanel != null) _treasurePanel.AddPlunderTreasureData(down);
    }

    private void _OnTreasureChanged(int errCode)
    {
        // The new mine data arrives through _OnMineTreasureData.
        if (errCode == 0) ProtocolManager.Send(39001, null);
    }

    private void _OnDefRecordData(int errCode, DefRecordData down = null)
    {
        // Records that arrive after the record panel closed are dropped.
        if (errCode == 0 && down != null && _recordPanel != null) _recordPanel.UpdateTreasureRecordPanel(down);
    }

    private void _OnDefRewardTaken(int errCode)
    {
        // Uses the id stored when the reward alert was last shown.
        if (errCode == 0 && _recordPanel != null) _recordPanel.GetDefRecordReward(_rewardRecordId);
    }

    public override IList<string> ListNotificationInterests()
    {
        // PureMVC delivers only these names to HandleNotification, so a case added to the switch
        // must also be listed here.
        return new List<string>
        {
            TreasureNotes.SHOW_TREASUREPANEL, TreasureNotes.HIDE_TREASUREPANEL,
            TreasureNotes.SHOW_TREASURERULEPANEL, TreasureNotes.HIDE_TREASURERULEPANEL,
            TreasureNotes.SHOW_TREASURERECORDPANEL, TreasureNotes.HIDE_TREASURERECORDPANEL,
            TreasureNotes.SHOW_TREASURESELECTPANEL, TreasureNotes.HIDE_TREASURESELECTPANEL,
            TreasureNotes.SHOW_TREASURE_MINETEAMPANEL, TreasureNotes.HIDE_TREASURE_MINETEAMPANEL,
            TreasureNotes.SHOW_TREASUREDEFTEAMPANEL, TreasureNotes.HIDE_TREASUREDEFTEAMPANEL,
            TreasureNotes.SHOW_TREASUREDEFREWARD, TreasureNotes.HIDE_TREASUREDEFREWARD,
            TreasureNotes.SHOW_EXCHANGEENERGYBREAD, TreasureNotes.HIDE_EXCHANGEENERGYBREAD,
            TreasureNotes.SHOW_TREASURE_INVITEALERT, TreasureNotes.HIDE_TREASURE_INVITEALERT,
            TreasureNotes.SHOW_TREASURE_INVITEPANEL, TreasureNotes.HIDE_TREASURE_INVITEPANEL,
            TreasureNotes.SHOW_TREASURETYPEPANEL, TreasureNotes.HIDE_TREASURETYPEPANEL,
            TreasureNotes.UPDATE_PLUNDER, TreasureNotes.REMOVE_PLUNDER_DATE,
        };
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case TreasureNotes.SHOW_TREASUREPANEL:
                _treasurePanel = Pool.GetUI<TreasurePanel>("GUI_TreasurePanel");
                // Reset before the request so the reply to 39001 rebuilds the whole panel.
                _minesShown = false;
                ProtocolManager.Send(39001, null);
                break;
            case TreasureNotes.HIDE_TREASUREPANEL:
                _Close(ref _treasurePanel);
                break;
            case TreasureNotes.SHOW_TREASURERULEPANEL:
                _rulePanel = Pool.GetUI<TreasureRulePanel>("GUI_TreasureRulePanel");
                break;
            case TreasureNotes.HIDE_TREASURERULEPANEL:
                _Close(ref _rulePanel);
                break;
            case TreasureNotes.SHOW_TREASURERECORDPANEL:
                _recordPanel = Pool.GetUI<TreasureRecordPanel>("GUI_TreasureRecordPanel");
                // The panel is filled when the 39012 reply reaches _OnDefRecordData.
                ProtocolManager.Send(39012, null);
                break;
            case TreasureNotes.HIDE_TREASURERECORDPANEL:
                _Close(ref _recordPanel);
                break;
            case TreasureNotes.SHOW_TREASURESELECTPANEL:
                _selectPanel = Pool.GetUI<TreasureSelectPanel>("GUI_TreasureSelectPanel");
                break;
            case TreasureNotes.HIDE_TREASURESELECTPANEL:
                _Close(ref _selectPanel);
                break;
            case TreasureNotes.SHOW_TREASURE_MINETEAMPANEL:
                TreasureItem.TeamData team = notification.Body as TreasureItem.TeamData;
                _mineTeamPanel = Pool.GetUI<TreasureMineTeamPanel>("GUI_TreasureMineTeamPanel");
                // A body that is not TeamData opens the panel without filling it.
                if (team != null && _mineTeamPanel != null)
                    _mineTeamPanel.UpdateMineTeam(team.mineData, team.teamData, team.justCheck);
                break;
            case TreasureNotes.HIDE_TREASURE_MINETEAMPANEL:
                _Close(ref _mineTeamPanel);
                break;
            case TreasureNotes.SHOW_TREASUREDEFTEAMPANEL:
                _defTeamPanel = Pool.GetUI<TreasureDefTeamPanel>("GUI_TreasureDefTeamPanel");
                PlunderTreasureData plunder = TreasureManager.Instance.nowPlunderTreasure;
                // A body that is not an int selects the first team; an index past the array leaves
                // the panel unfilled.
                int index = notification.Body is int ? (int)notification.Body : 0;
                if (_defTeamPanel != null && plunder != null && plunder.teamDatas != null && index < plunder.teamDatas.Length)
                    _defTeamPanel.UpdateDefTeam(plunder.teamDatas[index]);
                break;
            case TreasureNotes.HIDE_TREASUREDEFTEAMPANEL:
                _Close(ref _defTeamPanel);
                break;
            case TreasureNotes.SHOW_TREASUREDEFREWARD:
                _defRewardAlert = Pool.GetUI<TreasureDefRewardAlert>("GUI_TreasureDefRewardAlert");
                // Convert.ToInt64 accepts numeric and numeric-string bodies; a null body gives 0.
                _rewardRecordId = System.Convert.ToInt64(notification.Body);
                if (_defRewardAlert != null) _defRewardAlert.recordId = _rewardRecordId;
                break;
            case TreasureNotes.HIDE_TREASUREDEFREWARD:
                _Close(ref _defRewardAlert);
                break;
            case TreasureNotes.SHOW_EXCHANGEENERGYBREAD:
                _exchangeEnergyBread = Pool.GetUI<ExchangeEnergyBread>("GUI_ExchangeEnergyBread");
                if (_exchangeEnergyBread != null) _exchangeEnergyBread.UpdatePanel();
                break;
            case TreasureNotes.HIDE_EXCHANGEENERGYBREAD:
                _Close(ref _exchangeEnergyBread);
                break;
            case TreasureNotes.SHOW_TREASURE_INVITEALERT:
                _inviteAlert = Pool.GetUI<TreasureInviteAlert>("GUI_TreasureInviteAlert");
                if (_inviteAlert != null && notification.Body is MineData)
                    _inviteAlert.UpdatePanel((MineData)notification.Body);
                break;
            case TreasureNotes.HIDE_TREASURE_INVITEALERT:
                _Close(ref _inviteAlert);
                break;
            case TreasureNotes.SHOW_TREASURE_INVITEPANEL:
                _invitePanel = Pool.GetUI<TreasureInvitePanel>("GUI_TreasureInvitePanel");
                break;
            case TreasureNotes.HIDE_TREASURE_INVITEPANEL:
                _Close(ref _invitePanel);
                break;
            case TreasureNotes.SHOW_TREASURETYPEPANEL:
                _typePanel = Pool.GetUI<TreasureTypePanel>("GUI_TreasureTypePanel");
                if (_typePanel != null && notification.Body is int) _typePanel.UpdatePanel((int)notification.Body);
                break;
            case TreasureNotes.HIDE_TREASURETYPEPANEL:
                _Close(ref _typePanel);
                break;
            case TreasureNotes.UPDATE_PLUNDER:
                // The body is cast straight to bool.
                if (_treasurePanel != null) _treasurePanel.UpdatePlunderPanel((bool)notification.Body);
                break;
            case TreasureNotes.REMOVE_PLUNDER_DATE:
                // Clears the stored plunder, so the defence-team panel finds none, and passes null
                // to the open panel.
                TreasureManager.Instance.nowPlunderTreasure = null;
                if (_treasurePanel != null) _treasurePanel.AddPlunderTreasureData(null);
                break;
        }
    }

    /// <summary>
    /// Returns the panel's GameObject to the pool and clears the caller's field through ref, so
    /// later replies skip the panel; on an already closed panel it only assigns null.
    /// </summary>
    private static void _Close<T>(ref T panel) where T : Component
    {
        if (panel != null) Pool.Recycle(panel.gameObject);
        panel = null;
    }
}
