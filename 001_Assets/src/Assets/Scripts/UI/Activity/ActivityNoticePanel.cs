/*
 * Shows a notice popup for an activity level, filling the name and description labels, an open-day
 * line and a row of reward items. The layout component is looked up on first use and cached. The
 * caller gets the panel and then calls UpdateActivityNoticePanel; when no reward list is passed,
 * rewards are looked up through ActivityProxy by level name. Clicking the mask plays a sound and
 * returns the panel to the pool.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Config;
using System.Text;

public class ActivityNoticePanel : Panel
{
	public const int activityCount = 5;
	
	private Layout_ActivityNoticePanel _mLayout;
	private StringBuilder _strBuilder;
	
	/// <summary>
	/// Looked up on first access and cached, so the label, phalanx and other accessors below work
	/// whenever they are first used.
	/// </summary>
	private Layout_ActivityNoticePanel _layout {
		get {
			if (_mLayout == null) {
				_mLayout = GetComponent<Layout_ActivityNoticePanel> ();
			}
			return _mLayout;
		}
	}

	public UILabel txtDes {
		get { return _layout.txtDes; }
	}
	
	public UILabel txtOpenDay {
		get { return _layout.txtOpenDay; }
	}
	
	public UILabel txtLevelName {
		get { return _layout.txtLevelName; }
	}
	
	public Phalanx phalanx {
		get { return _layout.phalanx; }
	}

	public ActivityProxy proxy {
		get { return PureMVC.Patterns.Facade.Instance.RetrieveProxy (ActivityProxy.NAME) as ActivityProxy; }
	}
	
	protected override void _Init ()
	{
		Pool.GetComponent<UIEventListener> (Mask).onClick += _OnMaskClick;
	}
	
	protected override void _Dispose ()
	{
		Pool.GetComponent<UIEventListener> (Mask).onClick -= _OnMaskClick;
	}
	
	private void _OnMaskClick (GameObject go)
	{
		Audio.PlayClickOk ();
		Pool.Recycle (gameObject);
	}
	
	public void UpdateActivityNoticePanel (string des, List<Week> openDay, string levelName, List<int> reward = null, bool isGuildExpedition = false)
	{
		txtLevelName.text = levelName;
		txtDes.text = des;
		_strBuilder = new StringBuilder ();
		for (int i = 0; i < openDay.Count; i++) {
			if (isGuildExpedition) {
				// The guild expedition entry appends (5 + day - BookManager.instance.number) % 5
				// with no separator between entries. For example, day 2 with number 4 gives (5 + 2
				// - 4) % 5 = 3.
				_strBuilder.Append ((5 + (int)openDay [i] - BookManager.instance.number) % 5);
			} else {
				_strBuilder.Append (Basic.Managers.OTManager.Get ("week_day_" + ((int)openDay [i]).ToString ()));
				// Entries are separated by commas and the last one is followed by a space. An
				// empty openDay list leaves the text empty.
				if (i != openDay.Count - 1) {
					_strBuilder.Append (",");
				} else {
					_strBuilder.Append (" ");
				}
			}
		}
		if (isGuildExpedition) {
			txtOpenDay.text = Basic.Managers.OTManager.Get ("activity_level_open_number_notice", _strBuilder.ToString ());
		} else {
			txtOpenDay.text = Basic.Managers.OTManager.Get ("activity_level_open_day_notice", _strBuilder.ToString ());
		}
		if (reward == null) {
			reward = proxy.GetActivityReward (levelName);
		}

		// Lays out one row with one column per reward. Each item is then filled from the reward id
		// at the same index.
		phalanx.Reset (1, reward.Count, reward.Count);
		for (int i = 0; i < phalanx.maxItemCount; i++) {
			Pool.GetComponent<ActivityItem> (phalanx.items [i]).UpdateActivityItem (ItemManager.instance.GetGoodsEntity (reward [i]));
		}
	}
}
