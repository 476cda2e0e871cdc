/*
 * Shows the daily activity chapters as a horizontal carousel, with left and right arrow buttons
 * and a close button. _Init wires the handlers, pushes a town UI state and builds the list through
 * UpdateActivityBattlePanel; _Dispose pops that state and unhooks everything. The same rebuild
 * runs on every BOOK_ACTIVITY_UPDATE event. Drag-finish and arrow handlers share _centerIndex and
 * keep it inside 1.._activityLastIndex-1, so the first and last items are never centered. After
 * each move they set which arrows are visible.
 */
using UnityEngine;
using Basic.Managers;
using Config;

/**
 * @brief 日常副本面板控制器 
 */
public class ActivityBattlePanel : Panel
{
	/// <summary>
	/// Backing cache for _layout, fetched with GetComponent on first access.
	/// </summary>
	private Layout_ActivityBattlePanel _mLayout;
	private Layout_ActivityBattlePanel _layout
	{
		get
		{
			if(_mLayout == null)
			{
				_mLayout = GetComponent<Layout_ActivityBattlePanel>();
			}
			return _mLayout;
		}
	}

	public AsynPhalanx phalanx { get { return _layout.phalanx; } } 
	public UIButton btnRight { get { return _layout.btnRight; } } 
	public UIButton btnLeft { get { return _layout.btnLeft; } } 
	public UICenterOnChild uiCenterOnChild { get { return _layout.uiCenterOnChild; } } 
	/// <summary>
	/// 关闭按钮
	/// </summary>
	public UIButton btnClose { get { return _layout.btnClose; } }
	/// <summary>
	/// 关闭按钮
	/// </summary>
    public UIButton btnWebClose { get { return _layout.btnWebClose; } }

	/// <summary>
	/// Index into phalanx.items of the centered item; every navigation path clamps it to
	/// 1.._activityLastIndex-1.
	/// </summary>
	private int _centerIndex = 1;
	private Config.BookChapters bookChapters;
	private int _activityCount;
	/// <summary>
	/// Index of the last activity, floored at 0 when there are none; with 5 activities it is 4, so
	/// the centered index may range over 1..3.
	/// </summary>
	private int _activityLastIndex
	{
		get { return Mathf.Max(0, _activityCount -1); }
	}
	protected override void _Init()
	{
		Pool.GetComponent<UIEventListener>(btnClose).onClick += _OnClickMask;
		Pool.GetComponent<UIEventListener>(btnLeft).onClick += _OnClickBtnLeft;
		Pool.GetComponent<UIEventListener>(btnRight).onClick += _OnClickBtnRight;

		// Paired with the POP_TOWNUI_STATE in _Dispose, so the two must stay matched.
		PureMVC.Patterns.Facade.Instance.SendNotification("PUSH_TOWNUI_STATE", TownUIBase.State.Bar_Menu_DisableTask);
		// Index 1 is the leftmost allowed center, so the left arrow starts hidden.
		_centerIndex = 1;
		btnLeft.gameObject.SetActive(false);
		uiCenterOnChild.onMoveFinished += onMoveFinished;
		//监听活动数据更新事件
		EventManager.AddListener(BookManager.instance, "BOOK_ACTIVITY_UPDATE", _UpdateActivityBattlePanel, false, false);

		if(btnWebClose)
		{
			btnWebClose.gameObject.SetActive(false);
		}
		btnClose.gameObject.SetActive(true);

		UpdateActivityBattlePanel();

		// Sends one protocol 27000 request per chapter of the Activity group, with its
		// activityType as a byte; this needs BookManager to hold an Activity group.
		if (!GetDataOnce.hadGetData_copy_active)
		{
			BookManager.instance.chapters.Find(item => item.type == DotaType.Activity).chapters.ForEach(item => {
				ProtocolManager.Send(27000, new NetProtocol.Get_copy_active_dataUp() { type_id = (byte)item.chapter.activityType });
			});
		}
	}

	/// <summary>
	/// Adapter with the event-listener signature; the arguments are ignored.
	/// </summary>
	private void _UpdateActivityBattlePanel(params object[] args)
	{
		UpdateActivityBattlePanel();
	}

	/// <summary>
	/// Runs when a drag settles: it reads the centered item's index and snaps back into range, then
	/// sets the arrows. With 5 activities, a drag that centers index 4 is clamped to 3 and
	/// re-centered, then shows left and hides right; a not-found result (-1) becomes 1.
	/// </summary>
	private void onMoveFinished()
	{
		_centerIndex = phalanx.items.FindIndex(item => item == uiCenterOnChild.centeredObject);

		if (_centerIndex < 1)
		{
			_centerIndex = 1;
			uiCenterOnChild.CenterOn(phalanx.items[_centerIndex].transform);
		}
		if (_centerIndex > _activityLastIndex - 1)
		{
			_centerIndex = _activityLastIndex - 1;
			uiCenterOnChild.CenterOn(phalanx.items[_centerIndex].transform);
		}

		if (_centerIndex == 1)
		{
			btnLeft.gameObject.SetActive(false);
			btnRight.gameObject.SetActive(true);
		}
		else if (_centerIndex == _activityLastIndex - 1)
		{
			btnLeft.gameObject.SetActive(true);
			btnRight.gameObject.SetActive(false);
		}
		else if (_centerIndex < _activityLastIndex - 1 && _centerIndex > 1)
		{
			btnLeft.gameObject.SetActive(true);
			btnRight.gameObject.SetActive(true);
		}
	}
	/// <summary>
	/// Undoes _Init in reverse: pops the UI state, then drops the handlers and the event listener.
	/// </summary>
	protected override void _Dispose()
	{
		PureMVC.Patterns.Facade.Instance.SendNotification("POP_TOWNUI_STATE", TownUIBase.State.Bar_Menu_DisableTask);
		bookChapters = null;
		Pool.GetComponent<UIEventListener>(btnClose).onClick -= _OnClickMask;
		Pool.GetComponent<UIEventListener>(btnLeft).onClick -= _OnClickBtnLeft;
		Pool.GetComponent<UIEventListener>(btnRight).onClick -= _OnClickBtnRight;
		uiCenterOnChild.onMoveFinished -= onMoveFinished;

		//移除活动数据更新事件
		EventManager.RemoveListener(BookManager.instance, "BOOK_ACTIVITY_UPDATE", _UpdateActivityBattlePanel);
	}

	/// <summary>
	/// Takes the index from the item now centered, steps one left, sets the arrows, then clamps to
	/// 1 before centering. From index 2 it moves to 1 and hides the left arrow.
	/// </summary>
	private void _OnClickBtnLeft(GameObject go)
	{
		_centerIndex = phalanx.items.FindIndex(item => item.gameObject == uiCenterOnChild.centeredObject);

		_centerIndex--;
		btnLeft.gameObject.SetActive(true);
		if (_centerIndex == 1)
		{
			btnLeft.gameObject.SetActive(false);
		}
		else if (_centerIndex < _activityLastIndex - 1)
		{
			btnRight.gameObject.SetActive(true);
		}
		if (_centerIndex < 1)
		{
			_centerIndex = 1;
		}
		uiCenterOnChild.CenterOn(phalanx.items[_centerIndex].transform);
	}
	/// <summary>
	/// A not-found index (-1) becomes 0, so the increment lands on the first allowed center, 1.
	/// With 5 activities, moving right from 2 reaches 3, which is _activityLastIndex-1, so the
	/// right arrow hides.
	/// </summary>
	private void _OnClickBtnRight(GameObject go)
	{
		_centerIndex = phalanx.items.FindIndex(item => item.gameObject == uiCenterOnChild.centeredObject);
		if (_centerIndex == -1)
		{
			_centerIndex = 0;
		}
		_centerIndex++;
		btnRight.gameObject.SetActive(true);
		if (_centerIndex == _activityLastIndex - 1)
		{
			btnRight.gameObject.SetActive(false);
		}
		else if (_centerIndex > 1)
		{
			btnLeft.gameObject.SetActive(true);
		}
		if (_centerIndex > _activityLastIndex - 1)
		{
			_centerIndex = _activityLastIndex - 1;
		}
		uiCenterOnChild.CenterOn(phalanx.items[_centerIndex].transform);
	}

	/// <summary>
	/// Closing sends two notifications: one hides this panel and one hides the task target panel
	/// for the Activity type.
	/// </summary>
	private void _OnClickMask(GameObject go)
	{
		PureMVC.Patterns.Facade.Instance.SendNotification("HIDE_ACTIVITY_BATTLE_PANEL");
		PureMVC.Patterns.Facade.Instance.SendNotification("TASK_HIDE_TARGET_PANEL", GotoCmd.Type.Activity);
	}

	/// <summary>
	/// Builds one item data per Activity chapter and finds the first chapter that can be played
	/// now. It then rebuilds the carousel and scrolls the drag panel when that chapter lies further
	/// right.
	/// </summary>
	private void _UpdateInfo()
	{
		bookChapters = BookManager.instance.chapters.Find(c => c.type == DotaType.Activity);
		_activityCount = bookChapters.chapters.Count;
		ActivityBattleItem.Data[] _data = new ActivityBattleItem.Data[_activityCount];

		// Index of the first playable chapter; -1 while none has been found.
		int _activeCopyIndex = -1;
		for (int i = 0; i < _activityCount; i++)
		{
			_data[i] = new ActivityBattleItem.Data();
			_data[i].chapter = bookChapters.chapters[i];
			_data[i].chapters = bookChapters;
			_data[i].index = i;

			ActivityData _tempActivityData = null;

			//取得日常活动数据
			if (BookManager.instance.GetActivityData((int)bookChapters.chapters[i].chapter.activityType) != null)
			{
				_tempActivityData = BookManager.instance.GetActivityData((int)bookChapters.chapters[i].chapter.activityType);
			}

			// Only the first turn's limit counts here; the as-cast yields null for other turn
			// types, and such chapters are skipped.
			ActivityTurn activityTurn = bookChapters.chapters[i].chapter.turns[0] as ActivityTurn;

			//解析第一个可以开的活动
			if (_tempActivityData != null && activityTurn != null && _activeCopyIndex == -1)
			{
				// Example: maxTimes 3 and fightcount 1 give 2 remaining, so the chapter qualifies
				// if openDay contains today cast to Week.
				int _remainTime = activityTurn.maxTimes - _tempActivityData.fightcount;

                //剩余次数大于0可以开
                if (_remainTime > 0 && bookChapters.chapters[i].chapter.openDay.Contains((Week)BookManager.instance.today))
				{
                    _activeCopyIndex = i;
				}
			}
		}

		phalanx.Build<ActivityBattleItem, ActivityBattleItem.Data>(1, _activityCount, _data);
		// The count check keeps _centerIndex in range after a rebuild with fewer items;
		// re-centering runs only when needed.
		if (phalanx.items.Count > _centerIndex && phalanx.items[_centerIndex] != uiCenterOnChild.centeredObject)
		{
			uiCenterOnChild.CenterOn(phalanx.items[_centerIndex].transform);
		}

		Transform _dragPanel = this.gameObject.transform.Find("DragPanel");
		// If the first playable chapter is at index 3 or beyond, the panel moves 550 left and
		// clipOffset moves 550 right by the same amount, so the clip area follows the content.
		// Example: index 4 gives x = -550; indexes -1 to 2 give 0.
		int _offsetX = _activeCopyIndex > 2 ? 550 : 0;

		_dragPanel.localPosition = new Vector3(-_offsetX, -60, 0);
		_dragPanel.GetComponent<UIPanel>().clipOffset = new Vector2(_offsetX, 0);
	}

    /// <summary>
    /// 活动数据更新,刷新，重新定位UI
    /// </summary>
    public void UpdateActivityBattlePanel()
    {
        // Shared entry for _Init and the update event.
        _UpdateInfo();
    }
}
