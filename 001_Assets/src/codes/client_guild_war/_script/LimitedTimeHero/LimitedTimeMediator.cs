/*
 * Opens and closes the feature's panels in response to PureMVC notifications, keeping at most one
 * instance of each in a field. Each SHOW case takes the panel from the pool only when its field is
 * null. Each HIDE case recycles the panel and nulls the field, so repeated shows or hides are
 * ignored. The hero panel also pushes a town UI state when it opens and pops it when it closes.
 * Its UPDATE case asks the server for fresh data, and the reply returns through the proxy as
 * another SHOW.
 */
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Basic;
using Basic.Managers;
using Basic.Events;
using Basic.Net.Protocol;
using Basic.Managers.Helper;
using NetProtocol;

public class LimitedTimeMediator : Mediator
{
	public static string Name = "LimitedTimeMediator";

	private LimitedTimeHeroPanel _limitedTimeHeroPanel;

	private LitegralRankingPanel _litegralRankingPanel;

	private LimitedTimeHelpPanel _limitedTimeHelpPanel;

	private LitegralRewardPanel _litegralRewardPanel;

	private NewLitegralRewardPanel _newLitegralRewardPanl;

	public LimitedTimeMediator() : base(Name)
    {
		
    }
	/// <summary>
	/// A name left off this list never reaches HandleNotification, even if a case exists for it.
	/// </summary>
	public override IList<string> ListNotificationInterests()
	{
		List<string> list = new List<string>();
		list.Add(LimitedTimeNotes.SHOW_LIMITED_TIME_HERO_PANEL);
		list.Add(LimitedTimeNotes.HIDE_LIMITED_TIME_HERO_PANEL);
		list.Add(LimitedTimeNotes.UPDATE_LIMITED_TIME_HERO_PANEL);
		list.Add(LimitedTimeNotes.SHOW_LITEGRAL_RANKING_PANEL);
		list.Add(LimitedTimeNotes.HIDE_LITEGRAL_RANKING_PANEL);
		list.Add(LimitedTimeNotes.SHOW_LIMITED_TIME_HELP_PANEL);
		list.Add(LimitedTimeNotes.HIED_LIMITED_TIME_HELP_PANEL);
		list.Add(LimitedTimeNotes.SHOW_LITEGRAL_REWARD_PANEL);
		list.Add(LimitedTimeNotes.HIED_LITEGRAL_REWARD_PANEL);
		list.Add(LimitedTimeNotes.SHOW_NEW_LITEGRAL_REWARD_PANEL);
		list.Add(LimitedTimeNotes.HIDE_NEW_LITEGRAL_REWARD_PANEL);
		return list;
	}
	
	public override void HandleNotification(INotification notification)
	{
		switch (notification.Name) 
		{
		case LimitedTimeNotes.SHOW_LIMITED_TIME_HERO_PANEL:
			// A SHOW while the panel is open only refreshes it with the new body, without pushing
			// the UI state again. This is the path the proxy's reply takes after an UPDATE.
			if(_limitedTimeHeroPanel == null)
			{
				SendNotification("PUSH_TOWNUI_STATE", TownUIBase.State.Bar_Menu_DisableTask);
				_limitedTimeHeroPanel = Pool.GetUI<LimitedTimeHeroPanel>("GUI_LimitedTimeHeroPanel");
				_limitedTimeHeroPanel.UpdateView(notification.Body as PlayerMsgOfLimitedTimeDown);	
			}
			else
			{
				_limitedTimeHeroPanel.UpdateView(notification.Body as PlayerMsgOfLimitedTimeDown);	
			}
			break;

		case LimitedTimeNotes.HIDE_LIMITED_TIME_HERO_PANEL:
			if(_limitedTimeHeroPanel != null)
			{
				Pool.Recycle(_limitedTimeHeroPanel.gameObject);
				_limitedTimeHeroPanel = null;

				// Pops only when a panel existed, matching the single push made when it was
				// created, so the state stack stays balanced.
				SendNotification("POP_TOWNUI_STATE",TownUIBase.State.Bar_Menu_DisableTask);
			}
			break;
		case LimitedTimeNotes.UPDATE_LIMITED_TIME_HERO_PANEL:
			if(_limitedTimeHeroPanel != null)
			{
				// Skipped when the panel is closed. The reply to message 40001 is handled by
				// LimitedTimeProxy, which sends SHOW_LIMITED_TIME_HERO_PANEL with the result.
				ProtocolManager.instance.SendMessage(40001, null);
			}
			break;
		case LimitedTimeNotes.SHOW_LITEGRAL_RANKING_PANEL:
			if(_litegralRankingPanel == null)
			{
				_litegralRankingPanel = Pool.GetUI<LitegralRankingPanel>("GUI_LitegralRankingPanel");
			}
			break;

		case LimitedTimeNotes.HIDE_LITEGRAL_RANKING_PANEL:
			if(_litegralRankingPanel != null)
			{
				Pool.Recycle(_litegralRankingPanel.gameObject);
				_litegralRankingPanel = null;
			}
			break;

		case LimitedTimeNotes.SHOW_LIMITED_TIME_HELP_PANEL:
			if(_limitedTimeHelpPanel == null)
			{
				_limitedTimeHelpPanel = Pool.GetUI<LimitedTimeHelpPanel>("GUI_LimitedTimeHelpPanel");
			}
			break;
		
		case LimitedTimeNotes.HIED_LIMITED_TIME_HELP_PANEL:
			if(_limitedTimeHelpPanel != null)
			{
				Pool.Recycle(_limitedTimeHelpPanel.gameObject);
				_limitedTimeHelpPanel = null;
			}
			break;

		case LimitedTimeNotes.SHOW_LITEGRAL_REWARD_PANEL:
			if(_litegralRewardPanel == null)
			{
				_litegralRewardPanel = Pool.GetUI<LitegralRewardPanel>("GUI_LitegralRewardPanel");
				// Unlike the hero panel, a SHOW while this panel is open is ignored, so a new body
				// does not replace what is shown.
				_litegralRewardPanel.UpdateView(notification.Body as LimitedRewardTplItem);
			}
			break;
			
		case LimitedTimeNotes.HIED_LITEGRAL_REWARD_PANEL:
			if(_litegralRewardPanel != null)
			{
				Pool.Recycle(_litegralRewardPanel.gameObject);
				_litegralRewardPanel = null;
			}
			break;

		case LimitedTimeNotes.SHOW_NEW_LITEGRAL_REWARD_PANEL:
			if(_newLitegralRewardPanl == null)
			{
				_newLitegralRewardPanl = Pool.GetUI<NewLitegralRewardPanel>("GUI_NewLitegralRewardPanel");
				_newLitegralRewardPanl.UpdateView(notification.Body as LimitedRewardTplItem);
			}
			break;
			
		case LimitedTimeNotes.HIDE_NEW_LITEGRAL_REWARD_PANEL:
			if(_newLitegralRewardPanl != null)
			{
				Pool.Recycle(_newLitegralRewardPanl.gameObject);
				_newLitegralRewardPanl = null;
			}
			break;
		}
	}

}
