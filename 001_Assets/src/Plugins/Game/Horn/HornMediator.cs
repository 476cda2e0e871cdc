/*
 * PureMVC mediator that forwards horn notifications to the single HornPanel kept in a static
 * field, which HornPanel assigns itself in Awake.
 */
using PureMVC.Interfaces;
using System.Collections;
using System.Collections.Generic;
using Wx;
using PureMVC.Patterns;
using Basic.Managers;

public class HornMediator : Mediator
{
	/// <summary>
	/// Stays null until a HornPanel wakes, so HandleNotification checks it before each use.
	/// </summary>
	public static  HornPanel _hornPanel;
	
	public static string NAME = "HornMediator";

	public HornMediator()
        : base(NAME)
    {
		
	}
	
	public override void OnRegister()
	{
		base.OnRegister();
		
	}
	
	public override void OnRemove() {
		base.OnRemove();
	}
	
	//	注册
	public override IList<string> ListNotificationInterests()
	{
		List<string> lstNames = new List<string>();
		lstNames.Add(HornNotes.SYSTEM_NOTICE);
		lstNames.Add(HornNotes.SHOW_HORN_PANEL);
		lstNames.Add(HornNotes.UPDATE_NOTICE);

		return lstNames;
	}
		
	public override void HandleNotification(INotification notification)
	{
		HornProxy _proxy = Facade.RetrieveProxy(HornProxy.NAME) as HornProxy;
		switch (notification.Name)
		{
		case HornNotes.SYSTEM_NOTICE:
			if(_hornPanel!=null){
				// Points the panel at the newest saved notice; the text on screen only changes
				// when the current one scrolls off or is reloaded.
				_hornPanel.UpdateIndex(_proxy.txtSave.Count-1);
			}
			break;
		case HornNotes.UPDATE_NOTICE:
			if(_hornPanel!=null){
				_hornPanel.UpdateContent();
			}
			break;
		}
	}
	
}
