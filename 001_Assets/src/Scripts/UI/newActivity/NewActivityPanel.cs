/*
 * Hosts the activity window. It builds an ordered list of type-1 activities, fills the menu column
 * with one NewActivityMenu per entry, and shows the selected activity in NewActivityDetails. The
 * selected id lives in NewActivityProxy.currentActivityId and is shared with the menu entries,
 * which read it for their focus state and write it when clicked. _OnActivityUpdated rebuilds
 * everything and runs on init and on each EVENT_UPDATE_NEW_ACTIVITY from the manager. _Init and
 * _Dispose pair the listener registration and the town UI state push and pop.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Basic.Managers;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using UnityEngine;

public class NewActivityPanel : Panel
{
	private Layout_NewActivityPanel _mLayout;
	private NewActivityDetails _details;
	private NewActivityProxy _proxy;
	private List<NewActivityManager.GoingActivity> _newActivityList = new List<NewActivityManager.GoingActivity>();
	private bool _isOpened;
	private int deflaultShowIndex = 0;

	private Layout_NewActivityPanel _layout {get { if(_mLayout == null){ _mLayout = GetComponent<Layout_NewActivityPanel>(); } return _mLayout; } }

	public GameObject body{ get{ return _layout.body; } }
	public UIButton closeBtn { get { return _layout.closeBtn; } }
	public PhalanxBox menus
	{ 
		get{ return _layout.menus; }
	}
	public NewActivityDetails details
	{ 
		get{ 
			if(_details == null)
			{
				_details = Pool.GetComponent<NewActivityDetails>(_layout.details);
			}
			return _details; 
		}
	}
	public UIScrollView mainView { get { return _layout.mainView; } }
	
	public NewActivityProxy proxy
	{
		get{
			if(_proxy == null)
			{
				_proxy = Facade.Instance.RetrieveProxy(NewActivityProxy.NAME) as NewActivityProxy;
			}
			return _proxy;
		}
	}
	
	/// <summary>
	/// Activities with at least one claimable reward come first and the rest follow, each group
	/// keeping the manager's order. For example, A, B and C with claimable flags no, yes, no become
	/// B, A, C. Activities with no config or another activityType are left out.
	/// </summary>
	void _GetNewActivityList()
	{
		_newActivityList.Clear();

		List<NewActivityManager.GoingActivity> canNotClaimLlist = new List<NewActivityManager.GoingActivity>();
		foreach(NewActivityManager.GoingActivity h in NewActivityManager.instance.activityList)
		{
			Activity activity = NewActivityManager.instance.GetActivityCfg(h.id);
			if(activity != null && activity.activityType == 1)
			{
				if(NewActivityManager.instance.IsAnyRewardsCanClaim(h))
				{
					_newActivityList.Add(h);
				}
				else
				{
					canNotClaimLlist.Add(h);
				}
			}
		}

		foreach(NewActivityManager.GoingActivity h in canNotClaimLlist)
		{
			_newActivityList.Add(h);
		}
	}

	protected override void _Init()
	{
		base._Init();
		HideBody();
		Pool.GetComponent<UIEventListener>(closeBtn).onClick += _OnClickCloseBtn;
		EventManager.instance.AddEventListener<Action>(NewActivityManager.instance, "EVENT_UPDATE_NEW_ACTIVITY", _OnActivityUpdated, false, false);
		_OnActivityUpdated();
		Facade.Instance.SendNotification("PUSH_TOWNUI_STATE", TownUIBase.State.Bar_DisableMenu);
		Facade.Instance.SendNotification("HIDE_TOP_CENTER");
		StartCoroutine(DeflautChoose());
	}
	
	protected override void _Dispose()
	{
		Pool.GetComponent<UIEventListener>(closeBtn).onClick -= _OnClickCloseBtn;
		EventManager.instance.RemoveEventListener<Action>(NewActivityManager.instance, "EVENT_UPDATE_NEW_ACTIVITY", _OnActivityUpdated);
		Facade.Instance.SendNotification("POP_TOWNUI_STATE", TownUIBase.State.Bar_DisableMenu);
		base._Dispose ();
	}
	
	public void ShowBody()
	{
		if(null != body)
		{
			// The body is shown only when the manager reports a positive new-activity count.
			body.SetActive(NewActivityManager.instance.getNewActivitysCount() > 0);
		}
	}

	public void HideBody()
	{
		if(null != body)
		{
			body.SetActive(false);
		}
	}

	public void UpdateContent()
	{
		_OnActivityUpdated();
		mainView.ResetPosition();
	}

	/// <summary>
	/// Waits one frame, then selects the menu entry at deflaultShowIndex through its click handler,
	/// which also triggers a panel refresh by notification. Nothing is selected when the menu is
	/// empty.
	/// </summary>
	IEnumerator DeflautChoose()
	{
		yield return null;
		if(deflaultShowIndex < menus.items.Count)
		{
			Pool.GetComponent<NewActivityMenu>(menus.items[deflaultShowIndex])._OnClickThis(gameObject);
		}
	}

	void _UpdateMenuPortion()
	{
		// Builds one column with one row per activity, and menu item c shows _newActivityList[c].
		menus.Reset(_newActivityList.Count, 1, _newActivityList.Count);
		for(int c = 0; c < menus.items.Count; c ++)
		{
			Pool.GetComponent<NewActivityMenu>(menus.items[c]).UpdateContent(_newActivityList[c]);
		}
	}

	void _UpdateMainPortion()
	{
		NewActivityManager.GoingActivity down = _newActivityList.Find((item)=>item.id == proxy.currentActivityId);
		details.GetComponent<NewActivityDetails>().UpdateContent (down);
	}

	/// <summary>
	/// Keeps the current selection while it is still listed. Otherwise it falls back to the first
	/// listed activity, or to 0 when the list is empty.
	/// </summary>
	void _UpdateCurrentActivityId()
	{
		//检查当前显示的是否存在, 存在就不做任何操作
		if(_newActivityList.Find((item)=>item.id == proxy.currentActivityId) != null)
		{
			return;
		}

		if(_newActivityList.Count > 0)
		{
			proxy.currentActivityId = _newActivityList[0].id;
			return;
		}
		proxy.currentActivityId = 0;
	}

	/// <summary>
	/// The order matters here. The selection is settled before the menus are built, so each entry's
	/// focus state compares against the final id, and the detail pane then reads that same id.
	/// </summary>
	void _OnActivityUpdated()
	{
		_GetNewActivityList();
		ShowBody();
		_UpdateCurrentActivityId();
		_UpdateMenuPortion();
		_UpdateMainPortion();
	}

	void _OnClickCloseBtn(GameObject go)
	{
		Facade.Instance.SendNotification("HIDE_NEW_ACTIVITY_PANEL");
	}
}
