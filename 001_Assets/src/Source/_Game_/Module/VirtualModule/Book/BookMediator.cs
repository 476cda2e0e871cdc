/*
 * Runs the book UI as a PureMVC mediator. Registering it switches the camera to battle view and
 * hides every Panel, and removing it recycles the battle panel. HandleNotification routes each
 * book note to code that takes a panel from the pool, passes note data to it, or recycles it. Each
 * panel is kept in a field that is null while the panel is closed. In "shown again" mode the other
 * visible panels are put aside and restored when the battle panel is hidden, which then returns to
 * a stored chapter or quits the module. The _openAtTheFirstTime and _isBeShownAgain flags keep
 * each town UI state push paired with one pop.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PureMVC.Patterns;
using PureMVC.Interfaces;

using Config;
using Basic;
using Basic.Consts;
using Basic.Managers;
using UnityEngine;

public class BookMediator : Mediator
{
    /// <summary>
    /// Hides the base Mediator NAME. BookModule uses it as the key for RemoveMediator.
    /// </summary>
    public static new string NAME = "BookMediator";

    public BookMediator()
        : base(NAME)
    { }

    /// <summary>
    /// True while SHOW_BATTLE_PANEL has no Bar_Menu_DisableTask push outstanding. It becomes false
    /// on that push and true again on HIDE_BATTLE_PANEL's pop, so the two stay paired.
    /// </summary>
    private bool _openAtTheFirstTime = true;
	/// <summary>
	/// The chapter to reopen when the battle panel is hidden in shown-again mode. SHOW_BOOK_AGAIN
	/// sets it. If it is null at hide time, the module quits instead.
	/// </summary>
	private BookChapter _bookItemBeforShownAgain;

	/// <summary>
	/// Set by _ShowBookAgain and cleared by _HideBookAgain. While it is true, SHOW_BATTLE_PANEL and
	/// HIDE_BATTLE_PANEL skip their town UI push and pop, because _ShowBookAgain pushes its own
	/// state.
	/// </summary>
	private bool _isBeShownAgain;

    /// <summary>
    /// Holds the panels that _ShowBookAgain deactivated, for _HideBookAgain to reactivate. It is
    /// null outside shown-again mode.
    /// </summary>
    private List<Panel> _shownPanelBeforeShownAgain;

    /// <summary>
    /// Looked up from the facade on every access, so it is null if BookProxy is not registered.
    /// BookModule registers the proxy before this mediator.
    /// </summary>
    public BookProxy proxy { get { return Facade.RetrieveProxy(BookProxy.NAME) as BookProxy; } }

    public override void OnRegister()
    {
        CameraControl.instance.Change(CameraData.Type.BattleView);

		// Everything is hidden while the book is open. _QuitBookModule undoes this through
		// _BookShowAllPanel.
		_BookHideAllPanel();
    }

	public void	_BookHideAllPanel()
	{
		// Pushes Bar_Menu_DisableTask. The matching pop is in _BookShowAllPanel.
		SendNotification (TownNotes.PUSH_TOWNUI_STATE, TownUIBase.State.Bar_Menu_DisableTask);

		// justHide is set on all panels before any is deactivated, so the flag is already true
		// when a panel is disabled. Null entries in allPanels are skipped.
		Panel.allPanels.ForEach (p => { if (p != null) p.justHide = true; });
		Panel.allPanels.ForEach (p => { if (p != null) p.gameObject.SetActive(false); });
	}

	public void	_BookShowAllPanel()
	{
		SendNotification (TownNotes.POP_TOWNUI_STATE, TownUIBase.State.Bar_Menu_DisableTask);

		// Runs in reverse order to hiding: panels are activated first, and justHide is cleared
		// only after all of them are active again.
		Panel.allPanels.ForEach (p => { if (p != null) p.gameObject.SetActive(true); });
		Panel.allPanels.ForEach (p => { if (p != null) p.justHide = false; });
	}

    public override void OnRemove()
    {
        // Returns the battle panel to the pool. Both battle references are then cleared, so a
        // later registration builds new ones.
        if(_battlePanel != null)
        {
            Pool.Recycle(_battlePanel.gameObject);
        }
        _battlePanel = null;
        _battleLevelPanel = null;
    }

    /// <summary>
    /// Only notes in this list reach HandleNotification.
    /// </summary>
    public override IList<string> ListNotificationInterests()
    {
        List<string> l = new List<string>();

        l.Add (BookNotes.BOOK_UPDATE_ORDINARY);
        l.Add (BookNotes.BOOK_UPDATE_ELITE);
        l.Add (BookNotes.BOOK_PAGING);
        l.Add (BookNotes.BOOK_UPDATE);
        l.Add (BookNotes.BOOK_QUIT);
        l.Add (DotaNotes.EXTERNAL_ENTER_DOTA_SUCCESS);
        l.Add(BookNotes.SHOW_BOOK_AGAIN);
        l.Add(BookNotes.SHOW_BATTLE_PANEL);
        l.Add (BookNotes.HIDE_BATTLE_PANEL);
        l.Add(BookNotes.TOTURIAL_SHOW_BATTLE_LEVEL_PANEL);
        l.Add(BookNotes.TOTURIAL_SHOW_BATTLE_LEVEL_PANEL_1);
        l.Add(BookNotes.TOTURIAL_SHOW_BATTLE_LEVEL_PANEL_2);
        l.Add(BookNotes.TOTURIAL_SHOW_BATTLE_LEVEL_PANEL_3);
        l.Add(BookNotes.TOTURIAL_SHOW_BATTLE_LEVEL_PANEL_4);        
        l.Add(BookNotes.SHOW_BATTLE_LEVEL_PANEL);
        l.Add(BookNotes.HIDE_BATTLE_LEVEL_PANEL);

        l.Add(BookNotes.SHOW_PRE_CHAPTER);
        l.Add(BookNotes.SHOW_NEXT_CHAPTER);
        l.Add(BookNotes.GOTO_APPOINT_CHAPTER);
        l.Add(BookNotes.GOTO_TURN);
        l.Add(BookNotes.UPDATE_CHAPTER);
        
        l.Add(BookNotes.STORE_BATTLE_PANEL_INFO);
		l.Add (BookNotes.SHOW_SPOILSDISTRIBUTION_PANEL);
		l.Add (BookNotes.HIDE_SPOILSDISTRIBUTION_PANEL);
        l.Add(BookNotes.UPDATE_SPOILSDISTRIBUTION_PANE);

        l.Add(BookNotes.SHOW_DAMAGE_RANKING_PANEL);
        l.Add(BookNotes.HIDE_DAMAGE_RANKING_PANEL);

        l.Add(BookNotes.SHOW_SPOIL_APPLICATIO_QUEUE_PANEL);
        l.Add(BookNotes.HIDE_SPOIL_APPLICATIO_QUEUE_PANEL);
        l.Add(BookNotes.UPDATE_SPOIL_APPLY_PLAYERS_MSG);
        l.Add(BookNotes.UPDATE_SPOIL_APPLICATIO_QUEUE_PANEL);

        l.Add(BookNotes.UPDATE_DAMAGE_RANKING_PANEL);

        l.Add(BookNotes.SHOW_HIGHEST_DAMAGE_RECORD_PANEL);
        l.Add(BookNotes.UPDATE_HIGHEST_DAMAGE_RECORD_PANEL);
        l.Add(BookNotes.HIDE_HIGHEST_DAMAGE_RECORD_PANEL);

        l.Add(BookNotes.SHOW_TEAM_BATTLE_LEVEL_PANEL);

        return l;
    }

    /// <summary>
    /// Each panel field is null while its panel is closed. SHOW cases take from the pool only when
    /// the field is null, so a repeated SHOW opens no second copy. HIDE cases recycle the panel and
    /// null the field.
    /// </summary>
    private BattlePanel _battlePanel;

    private BattleLevelPanel _battleLevelPanel;

	private SpoilsDistributionPanel _spoilsDistributionPanel;

    private DamageRankingPanel _damageRankingPanel;

	private SpoilApplicationQueuePanel _spoilApplicationQueuePanel;

    private HighestDamageRecordPanel _highestDamageRecordPanel;

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name )
        {
            case BookNotes.SHOW_BOOK_AGAIN:

                // A null body keeps the chapter stored earlier.
                if (notification.Body != null)
                    _bookItemBeforShownAgain = notification.Body as BookChapter;

                _ShowBookAgain ();

                break;

            case BookNotes.SHOW_BATTLE_PANEL:
                // The body must be a boxed DotaType, because the unboxing cast throws for any
                // other type.
                _ShowBattlePanel((DotaType)notification.Body);

                // Only the first show outside shown-again mode pushes the state. Later shows while
                // the panel is open push nothing, so the single pop in HIDE_BATTLE_PANEL matches.
                if (!_isBeShownAgain && _openAtTheFirstTime)
                {
                    _openAtTheFirstTime = false;
                    SendNotification(TownNotes.PUSH_TOWNUI_STATE, TownUIBase.State.Bar_Menu_DisableTask);
                }

                break;

            case BookNotes.HIDE_BATTLE_PANEL:
                // Pops only when the matching push happened, then resets the flag so the next show
                // pushes again.
                if(!_isBeShownAgain && !_openAtTheFirstTime)
                {
                    _openAtTheFirstTime = true;
                    SendNotification(TownNotes.POP_TOWNUI_STATE, TownUIBase.State.Bar_Menu_DisableTask);
                }
            
                _HideBattlePanel();

                // Sent after the panel is hidden, with GotoCmd.Type.Turn as the body.
                SendNotification("TASK_HIDE_TARGET_PANEL", GotoCmd.Type.Turn);
                break;

            case BookNotes.TOTURIAL_SHOW_BATTLE_LEVEL_PANEL:
                if(_battlePanel != null)
                {
                    _battlePanel.battleChapterPanel.OnTurnClick ();
                }
                break;
                        
            case BookNotes.TOTURIAL_SHOW_BATTLE_LEVEL_PANEL_1:
                if(_battlePanel != null && _battlePanel.battleChapterPanel != null)
                {
                    _battlePanel.battleChapterPanel.OnTurnClick1 ();
                }
                break;

            case BookNotes.TOTURIAL_SHOW_BATTLE_LEVEL_PANEL_2:
                if(_battlePanel != null && _battlePanel.battleChapterPanel != null)
                {
                        _battlePanel.battleChapterPanel.OnTurnClick2 ();
                }
                break;

            case BookNotes.TOTURIAL_SHOW_BATTLE_LEVEL_PANEL_3:
                if(_battlePanel != null && _battlePanel.battleChapterPanel != null)
                {
                        _battlePanel.battleChapterPanel.OnTurnClick3 ();
                }
                break;

            case BookNotes.TOTURIAL_SHOW_BATTLE_LEVEL_PANEL_4:
                if(_battlePanel != null && _battlePanel.battleChapterPanel != null)
                {
                        _battlePanel.battleChapterPanel.OnTurnClick4 ();
                }
                break;                        
            case BookNotes.SHOW_BATTLE_LEVEL_PANEL:
                // The level panel is filled with the BookTurn body only when it is first created.
                // A second SHOW while it is open does not refill it. UPDATE_CHAPTER refreshes it
                // without an argument.
                if(_battleLevelPanel == null)
                {
                    _battleLevelPanel = Pool.GetUI("GUI_BattleLevelPanel").GetComponent<BattleLevelPanel>();
                    _battleLevelPanel.UpdateLevelPanel(notification.Body as BookTurn);
                }

                if(_battlePanel != null)
                {
                    // The battle panel's title stays hidden while the level panel is open.
                    // HIDE_BATTLE_LEVEL_PANEL shows it again.
                    _battlePanel.HideTitle();
                }
                break;

            case BookNotes.HIDE_BATTLE_LEVEL_PANEL:
                if(_battleLevelPanel != null)
                {
                    Pool.Recycle(_battleLevelPanel.gameObject);
                    _battleLevelPanel = null;
                }
                if(_battlePanel != null)
                {
                    _battlePanel.ShowTitle();
                }
                break;
            case BookNotes.GOTO_APPOINT_CHAPTER:
                if(_battlePanel != null)
                {
                    _battlePanel.Revert();
                }
                break;
            case BookNotes.GOTO_TURN:

                // The body must be object[] { int turnId, BattlePanel.IsShowAgain callback }. Any
                // other shape throws a cast exception.
                object[] args = (object[])notification.Body;
                _GotoTurn((int)args[0],(BattlePanel.IsShowAgain)args[1]);

                break;
            case BookNotes.UPDATE_CHAPTER:
                if(_battleLevelPanel != null)
                {
                    _battleLevelPanel.UpdateLevelPanel();
                }
                break;
            case BookNotes.STORE_BATTLE_PANEL_INFO:
                if(_battlePanel != null)
                {
                    _battlePanel.Store();
                }

                break;
			
		case BookNotes.SHOW_SPOILSDISTRIBUTION_PANEL:
			if (_spoilsDistributionPanel == null) {
				_spoilsDistributionPanel = Pool.GetUI<SpoilsDistributionPanel>("GUI_SpoilsDistribution");	
			}
			break;
		case BookNotes.HIDE_SPOILSDISTRIBUTION_PANEL:
			if (_spoilsDistributionPanel != null) {
				Pool.Recycle(_spoilsDistributionPanel.gameObject);
				_spoilsDistributionPanel = null;
			}
			break;
		case BookNotes.UPDATE_SPOILSDISTRIBUTION_PANE:
            // `as` yields null when the body is not SpoilsData, and that null is passed to
            // UpdateScrollView.
            if (_spoilsDistributionPanel != null && notification.Body != null) {
				NetProtocol.SpoilsData data = notification.Body as NetProtocol.SpoilsData;
				_spoilsDistributionPanel.UpdateScrollView(data);
			}
			break;
		case BookNotes.SHOW_SPOIL_APPLICATIO_QUEUE_PANEL:
			// On first open, the queue panel is filled from the SpoilItemData body. Then message
			// 30207 is sent carrying that good's id, with chapterId 0.
			if (_spoilApplicationQueuePanel == null) {
				_spoilApplicationQueuePanel = Pool.GetUI<SpoilApplicationQueuePanel>("GUI_SpoilApplicationQueuePanel");
				SpoilItemData data = notification.Body as SpoilItemData;
				_spoilApplicationQueuePanel.UpdateSpoilMsgs(data);
                NetProtocol.SpoilApplyPlayerMsgUp msg = new NetProtocol.SpoilApplyPlayerMsgUp();
                msg.goodId = data.goodID;
                msg.chapterId = 0;
                ProtocolManager.instance.SendMessage( 30207, msg );
			}

			// The queue panel takes the distribution panel's place.
			// HIDE_SPOIL_APPLICATIO_QUEUE_PANEL reopens the distribution panel, so the two swap
			// back and forth.
			if (_spoilsDistributionPanel != null) {
				Pool.Recycle(_spoilsDistributionPanel.gameObject);
				_spoilsDistributionPanel = null;
			}
			break;
		case BookNotes.UPDATE_SPOIL_APPLY_PLAYERS_MSG:
			if (_spoilApplicationQueuePanel != null && notification.Body != null) {
				NetProtocol.SpoilApplyPlayerMsgDown[] datas = notification.Body as NetProtocol.SpoilApplyPlayerMsgDown[];
				_spoilApplicationQueuePanel.UpdatePlayersMsg(datas);
			}
			break;
		case BookNotes.UPDATE_SPOIL_APPLICATIO_QUEUE_PANEL:
			if (_spoilApplicationQueuePanel != null && notification.Body != null) {
				NetProtocol.SpoilsData data = notification.Body as NetProtocol.SpoilsData;
				_spoilApplicationQueuePanel.UpdateSpoilMsgsBySpoilsData(data);
			}
			break;
		case BookNotes.HIDE_SPOIL_APPLICATIO_QUEUE_PANEL:
			if (_spoilApplicationQueuePanel != null) {
				Pool.Recycle(_spoilApplicationQueuePanel.gameObject);
				_spoilApplicationQueuePanel = null;
			}
			// Reopens the distribution panel closed by SHOW_SPOIL_APPLICATIO_QUEUE_PANEL, if it is
			// not already open.
			if (_spoilsDistributionPanel == null) {
				_spoilsDistributionPanel = Pool.GetUI<SpoilsDistributionPanel>("GUI_SpoilsDistribution");	
			}
			break;
            case BookNotes.SHOW_DAMAGE_RANKING_PANEL:
                if (_damageRankingPanel == null)
                {
                    _damageRankingPanel = Pool.GetUI<DamageRankingPanel>("GUI_DamageRankingPanel");
                }
                break;
            case BookNotes.HIDE_DAMAGE_RANKING_PANEL:
                if (_damageRankingPanel != null)
                {
                    Pool.Recycle(_damageRankingPanel.gameObject);
                    _damageRankingPanel = null;
                }
                break;
            case BookNotes.UPDATE_DAMAGE_RANKING_PANEL:
                // The body is not null-checked here, so a missing or mistyped body reaches the
                // panel as null.
                if (_damageRankingPanel != null)
                {
                    NetProtocol.DamageRankingDataDown[] datas = notification.Body as NetProtocol.DamageRankingDataDown[];
                    _damageRankingPanel.UpdateDamageRankingPanelView(datas);
                }
                break;
            case BookNotes.SHOW_HIGHEST_DAMAGE_RECORD_PANEL:
                if(_highestDamageRecordPanel == null)
                {
                    _highestDamageRecordPanel = Pool.GetUI<HighestDamageRecordPanel>("GUI_HighestDamageRecordPanel");
                }
                break;
            case BookNotes.HIDE_HIGHEST_DAMAGE_RECORD_PANEL:
                if(_highestDamageRecordPanel != null)
                {
                    Pool.Recycle(_highestDamageRecordPanel.gameObject);
                    _highestDamageRecordPanel = null;
                }
                break;
            case BookNotes.UPDATE_HIGHEST_DAMAGE_RECORD_PANEL:
                if(_highestDamageRecordPanel != null)
                {
                    NetProtocol.TeamHighestDamageDataDown data = notification.Body as NetProtocol.TeamHighestDamageDataDown;
                    _highestDamageRecordPanel.UpdateHighestDamageRecordPanel(data);
                }
                break;
        case BookNotes.SHOW_TEAM_BATTLE_LEVEL_PANEL:
                if(_battlePanel != null)
                {
                    // If the battle panel already shows level data, only the data is refreshed;
                    // otherwise the team level view is opened.
                    if(_battlePanel.showingBattleLevel)
                    {
                        _battlePanel.UpdateBattleLevelData();
                    }
                    else
                    {
                        _battlePanel.ShowTeamBattleLevel();
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Creates the battle panel if needed and records its current turn, arrow type and dota type.
    /// If proxy.isShowLast is set, it reverts the panel and clears that flag and lastTurnId.
    /// Otherwise it goes to turnId with the FINGER arrow. When proxy.isShowAgain is set, the
    /// recorded values are saved to the proxy so a later isShowLast call can go back to them.
    /// </summary>
    private void _GotoTurn(int turnId , BattlePanel.IsShowAgain callBack)
    {
            UnityEngine.Debug.Log("_GotoTurn");
        CameraControl.instance.Change(CameraData.Type.BattleView);

        if (_battlePanel == null)
        {
            GameObject obj = Pool.GetUI("GUI_BattlePanel");
            _battlePanel = obj.GetComponent<BattlePanel>();
        }
        // Read before Revert or GotoChapter changes the panel. Reading it afterwards would store
        // the new turn instead of the previous one.
        int lastTurnId = _battlePanel.turnId;

        DotaType lastDotaType;
        BattleChapterPanel.ArrowType lastArrowType = _battlePanel.arrowType;
        lastDotaType = _battlePanel.dotaType;
        if (proxy.isShowLast)
        {            
            _battlePanel.Revert ();
            proxy.isShowLast = false;
			proxy.lastTurnId = 0;

        }
        else
        {
            _battlePanel.ifShowArrow = true;
            _battlePanel.GotoChapter(turnId ,BattleChapterPanel.ArrowType.FINGER ,true, callBack);
        }
		// Example: the panel is on turn 5 and the call is for turn 8 with isShowAgain set.
		// proxy.lastTurnId becomes 5, overwriting the 0 that the isShowLast branch may have just
		// written.
		if (proxy.isShowAgain) {	
			proxy.lastTurnId = lastTurnId;
			proxy.lastArrowType = lastArrowType;
			proxy.lastDotaType = lastDotaType;		
		}
    }

 

    /// <summary>
    /// Uses the ARROW arrow type with no callback, unlike _GotoTurn, which uses FINGER.
    /// </summary>
    private void _ShowBattlePanel(DotaType dotaType)
    {
        CameraControl.instance.Change(CameraData.Type.BattleView);

        if (_battlePanel == null)
        {
            GameObject obj = Pool.GetUI("GUI_BattlePanel");
            _battlePanel = obj.GetComponent<BattlePanel>();
        }

        _battlePanel.GetCurrentChapter(dotaType, BattleChapterPanel.ArrowType.ARROW, true ,null);        
    }


    /// <summary>
    /// In shown-again mode, the hidden panels are restored first. Then either the stored chapter is
    /// reopened through proxy.GotoTurn(0, ...) and cleared, or the module quits. Outside that mode
    /// the module always quits.
    /// </summary>
    private void _HideBattlePanel()
    {
        if (_isBeShownAgain)
        {
            _HideBookAgain();

            if (_bookItemBeforShownAgain != null)
            {
                proxy.currentChapter = _bookItemBeforShownAgain;
                proxy.GotoTurn(0, false, true, null);
                _bookItemBeforShownAgain = null;
            }
            else
            {
                _QuitBookModule();
            }
        }
        else
        {
            _QuitBookModule();
        }
    }

    private void _ShowBookAgain()
    {
        _isBeShownAgain = true;
        // Pushes Bar_DisableMenu. _HideBookAgain pops it.
        SendNotification(TownNotes.PUSH_TOWNUI_STATE, TownUIBase.State.Bar_DisableMenu);


        // The battle panel is excluded so it stays visible. Only active panels are stored, so
        // restoring them does not reactivate panels that were already hidden.
        _shownPanelBeforeShownAgain = Panel.allPanels.FindAll(p => p != null && p.gameObject.activeSelf && p != _battlePanel);
        _shownPanelBeforeShownAgain.ForEach(p => p.justHide = true);
        _shownPanelBeforeShownAgain.ForEach(p => p.gameObject.SetActive(false));
    }

    private void _HideBookAgain()
    {
        SendNotification(TownNotes.POP_TOWNUI_STATE, TownUIBase.State.Bar_DisableMenu);


        // Panels destroyed while they were put aside compare equal to null under Unity's
        // overloaded ==. They are logged, then removed before reactivation.
        _shownPanelBeforeShownAgain.ForEach(item =>
                                            {
                                                if (item == null)
                                                {
                                                    Log.Error(item);
                                                }
                                            });
        _shownPanelBeforeShownAgain.RemoveAll(item => item == null);

        // This must follow _ShowBookAgain, because the list is null otherwise.
        _shownPanelBeforeShownAgain.ForEach(p => p.gameObject.SetActive(true));
        _shownPanelBeforeShownAgain.ForEach(p => p.justHide = false);
        _shownPanelBeforeShownAgain = null;

        _isBeShownAgain = false;
    }

    /// <summary>
    /// Removes BookModule from ModuleManager and resets the camera. It then shows all panels and
    /// pops the state pushed in OnRegister.
    /// </summary>
    private void _QuitBookModule()
    {
        ModuleManager.instance.RemoveAdditionalModule(typeof(BookModule));
        CameraControl.instance.Change(CameraData.Type.BattleView);
        _BookShowAllPanel();
    }
}
