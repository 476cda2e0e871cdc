/*
 * Fills and lays out the detail pane for the selected activity. UpdateContent looks up the
 * activity's config and sets or hides the name, description, date, condition and progress blocks.
 * It then builds the reward rows through NewActivityReward and shifts the lower blocks to absorb
 * any change in height. The positions and label heights that _InitPosition records in OnEnable are
 * the baseline for every relayout, so they must be captured before UpdateContent runs. A coroutine
 * started on enable rebuilds the date text each second from the currentActivity and currentEntity
 * that UpdateContent stored, which keeps the countdown moving.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Basic.Managers;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using UnityEngine;

public class NewActivityDetails : MonoBehaviour
{
	const int MAX_COLUMNS_NUM = 5;
	const int BLANK = 110;
	private Layout_NewActivityDetails _mLayout;
	private GameObject _goRewardsList;
	private GameObject _goSeparator;
	private NewActivityManager.GoingActivity _currentActivity;
	private Activity _currentEntity;
	/// <summary>
	/// Baseline positions and heights captured by _InitPosition. _UpdatePosition always works from
	/// these values and not from the current positions, so repeated layouts do not drift.
	/// </summary>
	private Vector3 _initActivityDescLocation;
	private int _initActivityDescHeight;
	private Vector3 _initActivityDateLocation;
	private int _initActivityDateHeight;
	private Vector3 _initActivityContentDescLocation;
	private int _initActivityContentDescHeight;
	private Vector3 _initActivityProgressDescLocation;
	private int _initActivityProgressDescHeight;
	private Vector3 _initRewardsLocation;
	private Vector3 _initRewardsListLocation;
	private Vector3 _initSeparatorLocation;

	private Layout_NewActivityDetails _layout{ get{ if(_mLayout == null){ _mLayout = GetComponent<Layout_NewActivityDetails>(); } return _mLayout; } }
	//rewards根节点
	public GameObject goRewardsList{get{ if(null == _goRewardsList){ _goRewardsList = UIUtil.GetChildByName<Transform>(gameObject, "rewardsList", true).gameObject; } return _goRewardsList; }}
	//分割线
	public GameObject goSeparator{get{ if(null == _goSeparator){ _goSeparator = UIUtil.GetChildByName<Transform>(gameObject, "separator", true).gameObject; } return _goSeparator; }}
	//活动描述根节点
	public GameObject goActivityDesc{ get{ return _layout.goActivityDesc; } }
	//活动内容根节点
	public GameObject goActivityContent{ get{ return _layout.goActivityContent; } }
	//活动时间根节点
	public GameObject goActivityDate{ get{ return _layout.goActivityDate; } }
	//活动进度根节点
	public GameObject goActivityProgress{get{ return _layout.goActivityProgress; }}
	//rewards根节点
	public GameObject goRewards{ get{ return _layout.goRewards; } }

	//活动名称
	public UILabel activityName{ get{ return _layout.activityName; } }
	//活动描述
	public UILabel activityDesc{ get{ return _layout.activityDesc; } }
	//活动时间
	public UILabel activityDate{ get{ return _layout.activityDate; } }
	//活动内容描述
	public UILabel activityContentDesc{ get{ return _layout.activityContentDesc; } }
	//活动进度描述
	public UILabel activityProgressDesc{ get{ return _layout.activityProgressDesc; } }
	//rewards列表
	public PhalanxBox rewards{ get{ return _layout.rewards; } }

	/// <summary>
	/// Set by UpdateContent before the config lookup, so it holds the last activity passed in even
	/// when that activity has no config.
	/// </summary>
	public NewActivityManager.GoingActivity currentActivity{ 
		get{ return _currentActivity; }
		private set{ _currentActivity = value; }
	}
	public Activity currentEntity{ 
		get{ return _currentEntity; }
		private set{ _currentEntity = value; }
	}

	public UIButton _goToShopBtn
	{
		get
		{
			return _layout._goToShopBtn.GetComponent<UIButton>();
		}
	}
	
	/// <summary>
	/// The countdown coroutine is started by its string name, which also lets it be stopped by that
	/// same name.
	/// </summary>
	void OnEnable()
	{
		_InitPosition();
		StartCoroutine("_CountDown");
	}


	void ShowGoToBtn()
	{
		_goToShopBtn.gameObject.SetActive(false);
		NewActivityManager.GoingActivity activityData = NewActivityManager.instance.activityList.Find((NewActivityManager.GoingActivity h) => h.id == 1000);
		if(activityData != null)
		{
			_goToShopBtn.gameObject.SetActive(true);
		}
		else
			_goToShopBtn.gameObject.SetActive(false);
	}
	
	// Use this for initialization
	void Start () {}
	
	void Awake () 
	{
		UIEventListener.Get(_goToShopBtn.gameObject).onClick = (UIEventListener.VoidDelegate)(OnClcikGoToShopBtn);
	}
	
	/// <summary>
	/// Only broadcasts SHOW_DIAMONDSHOP through the PureMVC facade. Whatever handles that
	/// notification opens the shop.
	/// </summary>
	void OnClcikGoToShopBtn(GameObject go)
	{
		Facade.Instance.SendNotification("SHOW_DIAMONDSHOP");
	}

	void _InitPosition()
	{
		_initActivityDescLocation = goActivityDesc.transform.localPosition;
		_initActivityDescHeight = activityDesc.height;

		_initActivityDateLocation = goActivityDate.transform.localPosition;
		_initActivityDateHeight = activityDate.height;

		_initActivityContentDescLocation = goActivityContent.transform.localPosition;
		_initActivityContentDescHeight = activityContentDesc.height;

		_initActivityProgressDescLocation = goActivityProgress.transform.localPosition;
		_initActivityProgressDescHeight = activityProgressDesc.height;
		
		_initRewardsLocation = goRewards.transform.localPosition;
		_initRewardsListLocation = goRewardsList.transform.localPosition;
		_initSeparatorLocation = goSeparator.transform.localPosition;
	}

	/// <summary>
	/// Each optional block is hidden when its config string is null or empty. _UpdatePosition later
	/// reads that active state through activeSelf, so the text steps must run before the position
	/// step. A missing config returns early, clearing currentEntity and leaving the previous texts
	/// in place.
	/// </summary>
	public void UpdateContent(NewActivityManager.GoingActivity down)
	{
		currentActivity = down;
		Activity entity = NewActivityManager.instance.GetActivityCfg(down.id);
		currentEntity = entity;
		if(entity == null)
			return;
		activityName.text = entity.activityName;
		// activityDesc
		if(string.IsNullOrEmpty(entity.activityDesc))
		{
			goActivityDesc.SetActive(false);
		}
		else
		{
			goActivityDesc.SetActive(true);
			activityDesc.text = entity.activityDesc;
		}
		// activityDate
		_UpdateActivityDate();
		// content
		if(string.IsNullOrEmpty(entity.conditionDesc))
		{
			goActivityContent.SetActive(false);
		}
		else
		{
			goActivityContent.SetActive(true);
			activityContentDesc.text = entity.conditionDesc;
		}
		// progress
		if(string.IsNullOrEmpty(entity.progressDesc))
		{
			goActivityProgress.SetActive(false);
		}
		else
		{
			goActivityProgress.SetActive(true);
			// progressDesc is a format string whose {0} receives the running activity's progress
			// value.
			activityProgressDesc.text = string.Format(entity.progressDesc, down.progress);
		}
		// rewards
		_UpdateRewards();
		// position
		_UpdatePosition();
	}

	/// <summary>
	/// Creates one row per reward tier in a single column and pushes each row down by the total
	/// extra height of the rows above it. A tier adds 30, plus 70 for each line of items beyond the
	/// first, at five items per line. A tier with 12 items takes ceil(12/5)=3 lines, so the next
	/// row moves down a further 2*70+30=170. A tier with 5 items adds only 30.
	/// </summary>
	void _UpdateRewards()
	{
		int allOffsetY = 0;
		rewards.Reset(currentEntity.rewards.Length, 1, currentEntity.rewards.Length);
		for(int c = 0; c < rewards.items.Count; c ++)
		{
			// The index lets the row pick its own entry from currentEntity.rewards.
			Pool.GetComponent<NewActivityReward>(rewards.items[c]).UpdateContent(currentActivity, currentEntity, c);
			rewards.items[c].transform.localPosition = new Vector3(rewards.items[c].transform.localPosition.x, rewards.items[c].transform.localPosition.y + allOffsetY);
			allOffsetY -= (Mathf.CeilToInt((float)currentEntity.rewards[c].items.Length / 5) - 1) * 70;
			allOffsetY -= 30;
		}
	}

	/// <summary>
	/// Builds the date text from the config's start and end arrays, where the array length selects
	/// the format. While time remains, it then appends a countdown line.
	/// </summary>
	void _UpdateActivityDate()
	{
		string activityDateStr = string.Empty;
		if(currentActivity == null || currentEntity == null)
		{
			activityDate.text = activityDateStr;
			return;
		}
		//一直开放的活动
		if(currentEntity.startTime.Length <=0 && currentEntity.endTime.Length <= 0)
		{
			goActivityDate.SetActive(false);
			return;
		}
		goActivityDate.SetActive(true);
		// start and end
		switch(currentEntity.startTime.Length)
		{
		// In the three-element form, elements 1 and 2 become the two arguments of the date string,
		// and element 0 is not read. Lengths other than 3 or 4 add nothing, not even the
		// separator.
		case 3:
			activityDateStr += OTManager.Get("new_activity_date",
			                                 currentEntity.startTime[1].ToString(),
			                                 currentEntity.startTime[2].ToString()
			                                 ) + OTManager.Get("new_activity_date_separator");
			break;
		// In the four-element form, element 0 counts days from server opening, with day 1 being
		// the opening day itself. For example, d=3 adds (3-1)*86400 seconds, giving the date two
		// days after OpenServerTime. Only the month and day of the result are shown.
		case 4:
			int d = (int)currentEntity.startTime[0];
			int h = (int)currentEntity.startTime[1];
			int m = (int)currentEntity.startTime[2];
			DateTime dtS = TimeManager.instance.GetTime(TimeManager.instance.OpenServerTime + (d - 1) * 86400);
			activityDateStr += OTManager.Get("new_activity_date",
			                 dtS.Month.ToString(),
			                 dtS.Day.ToString()
			                 ) + OTManager.Get("new_activity_date_separator");
			break;
		default:
			break;
		}
		// Follows the same length rules as the start part but appends no separator, so the text
		// reads start, separator, end.
		switch(currentEntity.endTime.Length)
		{
		case 3:
			activityDateStr += OTManager.Get("new_activity_date",
			                                 currentEntity.endTime[1].ToString(),
			                                 currentEntity.endTime[2].ToString()
			                                 );
			break;
		case 4:
			int d = (int)currentEntity.endTime[0];
			int h = (int)currentEntity.endTime[1];
			int m = (int)currentEntity.endTime[2];
			DateTime dtE = TimeManager.instance.GetTime(TimeManager.instance.OpenServerTime + (d - 1) * 86400);
			activityDateStr += OTManager.Get("new_activity_date",
			                                 dtE.Month.ToString(),
			                                 dtE.Day.ToString()
			                );
			break;
		default:
			break;
		}
		// count down
		// 这个倒计时只是用于显示, 不应该用这个倒计时去领奖相关的逻辑
		int leftTime = Math.Max(0, currentActivity.leftSeconds - ((int)TimeManager.instance.GetTimeInterval(0) - currentActivity.receivedSeconds));
		if(leftTime > 0)
		{
			// The first four entries of the CalculateCountDown result fill the four placeholders
			// of the countdown string. The line is left out once leftTime reaches zero.
			int[] countdown = TimeManager.instance.CalculateCountDown(leftTime);
			activityDateStr += "\n";
			activityDateStr += OTManager.Get("new_activity_date_count_down", 
			                                 countdown[0].ToString(),
			                                 countdown[1].ToString(),
			                                 countdown[2].ToString(),
			                                 countdown[3].ToString()
			                                 );
		}
		activityDate.text = activityDateStr;
	}

	/// <summary>
	/// Refreshes the date text every second for as long as the coroutine runs. The null checks in
	/// _UpdateActivityDate cover ticks that happen before any activity is set.
	/// </summary>
	IEnumerator _CountDown()
	{
		while(true)
		{
			yield return new WaitForSeconds(1);
			_UpdateActivityDate();
		}
	}

	/// <summary>
	/// An extra gap from the layout component, taken away along with a hidden date or progress
	/// block.
	/// </summary>
	public int blankHeight
	{
		get{ return _layout.blankHeight; }
	}

	/// <summary>
	/// prevHeightOffsetY is the total height gained (positive) or lost (negative) by the blocks
	/// above the one being placed, and each block goes to its baseline y minus that total. A
	/// description that grew from 40 to 100 makes the total 60, so the date block sits 60 lower. A
	/// hidden description makes it -40, which moves later blocks up. The content block is not moved
	/// here.
	/// </summary>
	void _UpdatePosition()
	{
		int prevHeightOffsetY = 0;
		// 变化量计算需要放在描述描述更新positon之前
		// 活动描述高度差
		prevHeightOffsetY += goActivityDesc.activeSelf ? activityDesc.height - _initActivityDescHeight : -_initActivityDescHeight;
		// 活动时间
		if(goActivityDate.activeSelf)
		{
			goActivityDate.transform.localPosition = new Vector3(_initActivityDateLocation.x, _initActivityDateLocation.y - prevHeightOffsetY, _initActivityDateLocation.z);
			prevHeightOffsetY += activityDate.height - _initActivityDateHeight;
		}
		else
		{
			// A hidden block gives back its baseline height plus blankHeight. For example, a
			// baseline of 30 and a blankHeight of 10 move everything below it up by 40.
			prevHeightOffsetY += true ? -_initActivityDateHeight - blankHeight : 0;
		}
		// 活动进度
		if(goActivityProgress.activeSelf)
		{
			goActivityProgress.transform.localPosition = new Vector3(_initActivityProgressDescLocation.x, _initActivityProgressDescLocation.y - prevHeightOffsetY, _initActivityProgressDescLocation.z);
			prevHeightOffsetY += activityProgressDesc.height - _initActivityProgressDescHeight;
		}
		else
		{
			prevHeightOffsetY += true ? -_initActivityProgressDescHeight - blankHeight : 0;
		}
		// rewardsList
		_goRewardsList.transform.localPosition = new Vector3(_initRewardsListLocation.x, _initRewardsListLocation.y - prevHeightOffsetY, _initRewardsListLocation.z);
		// separator
		goSeparator.transform.localPosition = new Vector3(_initSeparatorLocation.x, _initSeparatorLocation.y - prevHeightOffsetY, _initSeparatorLocation.z);
		// 奖励标签
		goRewards.transform.localPosition = new Vector3(_initRewardsLocation.x, _initRewardsLocation.y - prevHeightOffsetY, _initRewardsLocation.z);
	}

	void _UpdateRewardsPosition()
	{

		goActivityProgress.transform.localPosition = new Vector3(_initActivityProgressDescLocation.x, _initActivityProgressDescLocation.y - activityDesc.height, _initActivityProgressDescLocation.z);
		_goRewardsList.transform.localPosition = new Vector3(_initRewardsListLocation.x, _initRewardsListLocation.y - activityDesc.height, _initRewardsListLocation.z);
	}
}
