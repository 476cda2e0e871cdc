/*
 * Shows, refreshes and hides the growth fund panel in response to notifications. GrowthFundMoudule
 * registers the mediator and the GrowthFundProxy when it starts and removes both by name when
 * disposed. The mediator holds one panel reference: it is filled on show, cleared on hide and
 * checked before each refresh, so update notifications do nothing while the panel is closed.
 */
using System.Collections.Generic;
using UnityEngine;
using Basic;
using Basic.Managers;
using Basic.Managers.Helper;
using Basic.Widgets;
using Basic.Functions;
using PureMVC.Interfaces;
using PureMVC.Patterns;
public class GrowthFundMediator : Mediator 
{
	private GrowthFundPanel _growthFundPanel;


	public new static string NAME = @"GrowthFundMediator";
	
	public GrowthFundMediator():base(NAME)
	{ 
	}
	
	public override void OnRegister()
	{
        base.OnRegister ();
	}
	
	public override void OnRemove()
	{
		base.OnRemove ();
	}	
	
	public override  IList<string> ListNotificationInterests()
	{
     List<string> roleNotificationInterests =new List<string>(); 
		roleNotificationInterests.Add(GrowthFundNotes.SHOW_GROWTH_FUND_PANEL);
		roleNotificationInterests.Add(GrowthFundNotes.HIDE_GROWTH_FUND_PANEL);
		roleNotificationInterests.Add(GrowthFundNotes.UPDATE_GROWTH_FUND_INVEST_INFO);
		roleNotificationInterests.Add(GrowthFundNotes.UPDATE_GROWTH_FUND_DATA);

		return roleNotificationInterests;
	}
	
	public override void HandleNotification(INotification notification)
	{
		switch (notification.Name) {
		case GrowthFundNotes.SHOW_GROWTH_FUND_PANEL:
		{
			// A repeated show reuses the open panel, so the second show only refreshes its fund
			// data.
			if(_growthFundPanel==null)
			{
				_growthFundPanel = Pool.GetUI<GrowthFundPanel> ("GUI_GrowthFundPanel");
			}
			_growthFundPanel.UpdateContentFundData();
			break;
		}	
		case GrowthFundNotes.HIDE_GROWTH_FUND_PANEL:
		{
			if(_growthFundPanel!=null)
			{
				// The panel goes back to the pool and the reference is dropped, so the next show
				// fetches an instance again.
				Pool.Recycle(_growthFundPanel.gameObject);	
				_growthFundPanel=null;
			}
			break;
		}				
		case GrowthFundNotes.UPDATE_GROWTH_FUND_DATA:
		{
			if(_growthFundPanel!=null)
			{
				_growthFundPanel.UpdateContentFundData();
			}
			break;
		}			
		case GrowthFundNotes.UPDATE_GROWTH_FUND_INVEST_INFO:
		{
			if(_growthFundPanel!=null)
			{
				_growthFundPanel.UpdateContentInvestInfo();
			}
			break;
		}						
		
		}
	}
}

public class GrowthFundMoudule:BaseModule
{
	public GrowthFundMoudule():base(null)
	{
	}
	
	protected override void _Start()
	{
		facade.RegisterMediator(new GrowthFundMediator());
		facade.RegisterProxy(new GrowthFundProxy());
	}
	
	protected override void _Dispose ()
	{
		// Removal uses the same NAME constants that identify the instances registered in _Start.
		facade.RemoveMediator (GrowthFundMediator.NAME);
		facade.RemoveProxy(GrowthFundProxy.NAME);
	}
}
