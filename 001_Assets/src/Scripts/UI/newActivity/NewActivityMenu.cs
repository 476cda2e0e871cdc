/*
 * Drives one entry in the activity menu list, showing the activity's name, its icon, a flag when
 * any reward can be claimed, and a countdown refreshed every second. The entry's button is greyed
 * out while it is the selected activity. Clicking an entry writes its id into
 * NewActivityProxy.currentActivityId and sends UPDATE_NEW_ACTIVITY_PANEL, which is how a selection
 * reaches the panel and the detail pane.
 */
using System;
using System.Collections;
using Basic.Managers;
using PureMVC.Patterns;
using UnityEngine;

public class NewActivityMenu : MonoBehaviour
{
	private Layout_NewActivityMenu _mLayout;
	private NewActivityManager.GoingActivity _data;
	private UILabel _labelDate;
	private UISprite _imgIcon;
	private int _activityId;
	private NewActivityProxy _proxy;

	private Layout_NewActivityMenu _layout { get { if(_mLayout == null){ _mLayout = GetComponent<Layout_NewActivityMenu>(); } return _mLayout; } }

	public NewActivityManager.GoingActivity data{ 
		get{ return _data; }
		set
		{
			_data = value;
		}
	}
	//倒计时
	public UILabel labelDate 
	{
		get
		{
			if(null == _labelDate)
			{
				_labelDate = UIUtil.GetChildByName<UILabel>(gameObject, "labelDate", true);
			}
			return _labelDate;
		}
	}
	
	//活动名称
	public UILabel activityNameLabel 
	{
		get
		{ 
			return _layout.activityNameLabel; 
		}
	}
	
	//活动图标
	public UISprite imgIcon{
		get{ 
			if(null == _imgIcon)
			{
				_imgIcon = UIUtil.GetChildByName<UISprite>(gameObject, "icon", true);
			}
			return _imgIcon; 
		}
	}
	
	//有可领取奖励
	public UISprite hotFlag{ 
		get{ return _layout.hotFlag; }
	}

	public int activityId{
		get{ return _activityId; }
		private set{ _activityId = value; }
	}
	
	public NewActivityProxy proxy
	{
		get{
			if(_proxy == null)
			{
				// Fetched lazily from the PureMVC facade by name. The setter lets a caller supply
				// a proxy instead.
				_proxy = Facade.Instance.RetrieveProxy(NewActivityProxy.NAME) as NewActivityProxy;
			}
			return _proxy;
		}
		set{ _proxy = value; }
	}

	// Use this for initialization
	void Start () 
	{
		Pool.GetComponent<UIEventListener>(this).onClick += _OnClickThis;
	}

	void OnDestroy() 
	{
		Pool.GetComponent<UIEventListener>(this).onClick -= _OnClickThis;
	}

	/// <summary>
	/// A missing config returns before data is stored or the countdown starts, so the entry keeps
	/// its previous name and icon.
	/// </summary>
	public void UpdateContent(NewActivityManager.GoingActivity down)
	{
		activityId = down.id;
		Activity entity = NewActivityManager.instance.GetActivityCfg(down.id);
		if(entity == null)
		{
			return;
		}
		// focus
		_UpdateFocuStatus();
		// activityName
		activityNameLabel.text = entity.activityName;
		// activityIcon
		imgIcon.spriteName = entity.activityIcon;
		// hotFlag
		hotFlag.gameObject.SetActive(NewActivityManager.instance.IsAnyRewardsCanClaim(down));
		// store
		data = down;

		// Shows the countdown at once, because the coroutine only refreshes after its first
		// one-second wait.
		UpdateCountDown();
		StartCoroutine(CountDown());
	}

	IEnumerator CountDown()
	{
		while(true)
		{
			yield return new WaitForSeconds(1);
			UpdateCountDown();
		}
	}

	public void UpdateCountDown ()
	{
		// 这个倒计时只是用于显示, 不应该用这个倒计时去领奖相关的逻辑
		int leftTime = Math.Max(0, data.leftSeconds - ((int)TimeManager.instance.GetTimeInterval(0) - data.receivedSeconds));
		// Uses the same arithmetic as the detail pane: leftSeconds minus the time elapsed since
		// receivedSeconds, floored at zero. At zero the label is hidden.
		if(leftTime > 0)
		{
			int[] countdown = TimeManager.instance.CalculateCountDown(leftTime);
			string activityDateStr = string.Empty;
			activityDateStr += OTManager.Get("new_activity_date_count_down",
			                                 countdown[0].ToString(),
			                                 countdown[1].ToString(),
			                                 countdown[2].ToString(),
			                                 countdown[3].ToString()
			                                 );
			labelDate.gameObject.SetActive(true);
			labelDate.text = activityDateStr;
		}
		else 
		{
			labelDate.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// The selected entry's button is disabled, which marks it as current and stops it from being
	/// chosen again. Every other entry is enabled.
	/// </summary>
	void _UpdateFocuStatus()
	{
		if(activityId == proxy.currentActivityId)
		{
			GetComponent<UIButton>().isEnabled = false;
		}
		else
		{
			GetComponent<UIButton>().isEnabled = true;
		}
	}
	
	/// <summary>
	/// Public so that the panel can fake a click for its default selection. The go argument is
	/// ignored.
	/// </summary>
	public void _OnClickThis(GameObject go)
	{
		Audio.PlayClickOk();
		proxy.currentActivityId = _activityId;
		Facade.Instance.SendNotification("UPDATE_NEW_ACTIVITY_PANEL");
	}
}
