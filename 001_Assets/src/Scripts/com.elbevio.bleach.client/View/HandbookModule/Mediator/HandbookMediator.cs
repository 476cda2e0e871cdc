/*
 * Opens and closes the hero recommendation panel in response to the two handbook notifications,
 * keeping at most one panel at a time. Show fetches a panel from the pool only when none is held,
 * and hide returns it to the pool and forgets it.
 */
using System.Collections;
using PureMVC.Interfaces;
using System.Collections.Generic;
using PureMVC.Patterns;
using UnityEngine;

public class HandbookMediator : Mediator
{
	/// <summary>
	/// Null while the panel is closed. The null checks make repeated show or hide notifications
	/// have no effect.
	/// </summary>
	private RecommondPanel recommondPanel;
	
    public HandbookMediator()
        : base(NAME)
    { }

    public static new string NAME = "HandbookMediator";

    public override void OnRegister()
    { }

    public override void OnRemove()
    { }

    public override IList<string> ListNotificationInterests()
    {
        var notificationInterests = new List<string>();
        notificationInterests.Add(HandbookNotes.SHOW_HERO_RECOMMONDPANEL);
		notificationInterests.Add(HandbookNotes.HIDE_HERO_RECONMMONDPANEL);

        return notificationInterests;
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
			case HandbookNotes.SHOW_HERO_RECOMMONDPANEL:
				if ( recommondPanel == null )
				{
					recommondPanel = Pool.GetUI<RecommondPanel>("GUI_RecommondPanel");	
				}
				break;
			
			case HandbookNotes.HIDE_HERO_RECONMMONDPANEL:
				if ( recommondPanel != null )
				{
					Pool.Recycle(recommondPanel.gameObject);
					recommondPanel = null;	
				}
				break;
			
            default:
                break;
        }
    }
}
