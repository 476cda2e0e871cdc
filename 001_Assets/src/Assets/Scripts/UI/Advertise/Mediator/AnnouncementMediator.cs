/*
 * Owns the announcement list panel and the description view opened from it.
 * SHOW_ANNOUNCEMENT_PANEL takes the list panel from the pool once and fills it. HIDE recycles it
 * and clears the reference, so the next SHOW builds it again. SHOW_DESCVIEW_PANEL, sent by
 * AnnouncementCmd, hands the clicked entry to the description view.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using PureMVC.Interfaces;
using PureMVC.Patterns;

public class AnnouncementMediator : Mediator {

    public static string NAME = "AnnouncementMediator";

    /// <summary>
    /// Cached description view; while it stays active, a second click only swaps its entry.
    /// </summary>
    private AnnouncementDescView _DescView;
    private AnnouncementPanel _UI;

    public AnnouncementMediator(): base(NAME) {

    }

    /// <summary>
    /// Only the list panel is recycled on removal; the description view is closed by its own back
    /// button.
    /// </summary>
    override public void OnRemove() {
        if (_UI != null) {
            Pool.Recycle(_UI.gameObject);
            _UI = null;
        }
    }

    override public void OnRegister() {
        base.OnRegister();
    }

    override public IList<string> ListNotificationInterests() {
        
       IList<string> notes = new List<string>();

       notes.Add(AnnouncementNotes.CREATE_DESC);
       notes.Add(AnnouncementNotes.SHOW_ANNOUNCEMENT_PANEL);//显示
       notes.Add(AnnouncementNotes.HIDE_ANNOUNCEMENT_PANEL);//隐藏
       notes.Add(AnnouncementNotes.SHOW_DESCVIEW_PANEL);//显示点击后面板

       return notes;
    }

    override public void HandleNotification(INotification notification) {
        // Bodies that are not announcement entries become null here; only the description view
        // case reads this value.
        AnnouncementTplItem body = notification.Body as AnnouncementTplItem;
        switch(notification.Name) {  
        
            case AnnouncementNotes.SHOW_ANNOUNCEMENT_PANEL:

                // A repeated SHOW while the panel is open neither fetches nor refills it.
                if (_UI == null) { 
                    _UI = Pool.GetUI<AnnouncementPanel>("GUI_AnnouncementPanel", true);
                    _UI.setData();

                }
                
                break;

            case AnnouncementNotes.HIDE_ANNOUNCEMENT_PANEL:
                if (_UI != null) { 
                    Pool.Recycle(_UI.gameObject);
                    _UI = null;
                }
                
                break;

            case AnnouncementNotes.SHOW_DESCVIEW_PANEL://显示点击后的面板
                // A cached view that is no longer active in the hierarchy counts as closed, so a
                // fresh one is taken from the pool; assigning the entity then runs its background
                // sprite check.
                if (_DescView == null || !_DescView.gameObject.activeInHierarchy) {
                    _DescView = Pool.GetUI<AnnouncementDescView>("GUI_AnnouncementActionDesc", true);
                }
                _DescView.entity = body; 

                break;

            default:
                break;

        }
        return;
    }
}
