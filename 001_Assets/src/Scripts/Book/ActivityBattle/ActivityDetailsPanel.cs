/*
 * Shows one activity chapter: its name, the remaining entry count, a cooldown countdown and one
 * button per difficulty, each gated by player level. InitContent sets the chapter and refreshes;
 * callers can refresh later through UpdateContent. A difficulty click stores the chosen difficulty
 * and copy id in BookManager, then asks for the level panel. Countdown coroutines are told apart
 * by a generation counter, so a refresh ends any older countdown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Config;
using Basic.Managers;

/**
 * @brief 日常详情面板 
 */
public class ActivityDetailsPanel : Panel
{
	private Layout_ActivityDetailsPanel _mLayout;
	private Layout_ActivityDetailsPanel _layout
	{
		get
		{
			if(_mLayout == null)
			{
				_mLayout = GetComponent<Layout_ActivityDetailsPanel>();
			}
			return _mLayout;
		}
	}

	/// <summary>
	/// 活动名字
	/// </summary>
	public UILabel txtTile { get { return _layout.txtTile; } } 
	public GameObject goTimeParent { get { return _layout.goTimeParent; } } 
	/// <summary>
	///  倒计时
	/// </summary>
	public UILabel txtTime { get { return _layout.txtTime; } } 
	/// <summary>
	/// 活动次数
	/// </summary>
	public UILabel txtEnterCount { get { return _layout.txtEnterCount; } } 
	/// <summary>
	/// 挑战难度选择按钮
	/// </summary>
	public List<UIButton> btnLevel { get { return _layout.btnLevel; } } 
	/// <summary>
	/// 难度文字标签
	/// </summary>
	public List<UILabel> txtDifficulty { get { return _layout.txtDifficulty; } } 

	private Config.BookChapter _bookChapter;
	/// <summary>
	/// 玩家活动活动数据(服务器数据)
	/// </summary>
	private ActivityData _down;
	/// <summary>
	/// Generation counter: each countdown starts with a new ++ value and runs only while that value
	/// is current; raising it ends the running countdown.
	/// </summary>
	private int _coroutineIndex;
	private string levelLock = string.Empty;
	/// <summary>
	/// Six localized difficulty names, indexed like the buttons and labels and loaded once on the
	/// first refresh.
	/// </summary>
	private string[] difficultyStr = new string[6];
	protected override void _Init()
	{
		levelLock = OTManager.Get("activity_level_lock");
		btnLevel.ForEach(item => {
			Pool.GetComponent<UIEventListener>(item).onClick += _OnLevelClick;
		});
		Pool.GetComponent<UIEventListener>(Mask).onClick += _OnMaskClick;
	}
	protected override void _Dispose()
	{
		btnLevel.ForEach(item => {
			Pool.GetComponent<UIEventListener>(item).onClick -= _OnLevelClick;
		});
		Pool.GetComponent<UIEventListener>(Mask).onClick -= _OnMaskClick;
		_bookChapter = null;
	}

	/// <summary>
	/// Must run before UpdateContent, since the refresh reads _bookChapter.
	/// </summary>
	public void InitContent(Config.BookChapter bookChapter)
	{
		_bookChapter = bookChapter;
		UpdateContent();
	}
	public void UpdateContent()
	{
		_UpdateActivityDetailsPanel();
	}

	private void _OnMaskClick(GameObject go)
	{
		Audio.PlayClickOk();
		PureMVC.Patterns.Facade.Instance.SendNotification("HIDE_ACTIVITY_DETAILS_PANEL");
	}
	/// <summary>
	/// The index of the clicked button becomes the difficulty. The checks run in order: data
	/// present, entries left, no cooldown, player level. Example: maxTimes 3 with fightcount 3
	/// shows the fight-time-end hint and stops.
	/// </summary>
	private void _OnLevelClick(GameObject go)//挑战
	{
		if (_down == null)
		{
			return;
		}
		BookManager.instance.ActiveCopyDifficulty = btnLevel.FindIndex(item => item.gameObject == go);
		if (_down.fightcount >= ((ActivityTurn)_bookChapter.turns[btnLevel.FindIndex(item => item == go.GetComponent<UIButton>())].turn).maxTimes)
		{
			Hint.Show(OTManager.Get("activity_fight_time_end"));
			return;
		}
		if (_down.remain_time > 0)
		{
			Hint.Show(OTManager.Get("activity_fight_time_cd"));
			return;
		}

		Audio.PlayClickOk();
		if (_bookChapter.chapter.turns[BookManager.instance.ActiveCopyDifficulty] != null && PlayerManager.me.playerLevel >= ((ActivityTurn)_bookChapter.chapter.turns[BookManager.instance.ActiveCopyDifficulty]).heroLevelLimit)
		{
			// ActivityLevelPanel reads currentCopyID in _UpdateWipeStatus, so it is set before the
			// panel is shown.
			BookManager.instance.currentCopyID = _bookChapter.turns[BookManager.instance.ActiveCopyDifficulty].id;
			Audio.PlayClickOk();
			PureMVC.Patterns.Facade.Instance.SendNotification("SHOW_ACTIVITY_LEVEL_PANEL", _bookChapter.turns[BookManager.instance.ActiveCopyDifficulty], "BOOK_GOTO_CHAPTER_FIXED");
		}
		else
		{
			Hint.Show(OTManager.Get("activity_level_enter_limit", ((ActivityTurn)_bookChapter.chapter.turns[BookManager.instance.ActiveCopyDifficulty]).heroLevelLimit.ToString()));
		}
	}

	private void _UpdateActivityDetailsPanel()
	{
		txtTile.text = _bookChapter.chapter.name;

		if (BookManager.instance.GetActivityData((int)_bookChapter.chapter.activityType) != null)
		{
			_down = BookManager.instance.GetActivityData((int)_bookChapter.chapter.activityType);
		}
		else
		{
			// With no server data, raising the counter ends any countdown still running.
			_down = null;
			_coroutineIndex++;
		}
		ActivityTurn tacticalTurn0 = _bookChapter.chapter.turns[0] as ActivityTurn;
		levelLock = OTManager.Get("activity_level_lock");
		if (string.IsNullOrEmpty(difficultyStr[0]))
		{
			for (int i = 0; i < difficultyStr.Length; i++)
			{
				difficultyStr[i] = OTManager.Get("activity_difficulty" + i);	
			}
		}
		// Each label shows the lock text while the player level is below that turn's
		// heroLevelLimit; turns needs at least as many entries as there are labels. Example: limit
		// 30 with player level 25 shows the lock text.
		for (int i = 0; i < txtDifficulty.Count; i++) 
		{
			if (PlayerManager.me.playerLevel < ((ActivityTurn)_bookChapter.chapter.turns[i]).heroLevelLimit) {
				txtDifficulty[i].text = levelLock;
			} else {
				txtDifficulty[i].text = difficultyStr[i];
			}
		}

		if (_down != null)
		{
			// Remaining entries come from turn 0's maxTimes for every difficulty: maxTimes 5 with
			// fightcount 2 shows 3.
			txtEnterCount.text = OTManager.Get("activity_left_time_count", (tacticalTurn0.maxTimes - _down.fightcount).ToString());
			if (_down.remain_time > 0) StartCoroutine(_TimeCount(++_coroutineIndex));
		}
		else
		{
			txtEnterCount.text = OTManager.Get("activity_left_time_count", tacticalTurn0.maxTimes.ToString());

			txtTime.text = string.Empty;
			goTimeParent.SetActive(false);
		}
		
		// Buttons below the level limit are only grayed; a click still reaches _OnLevelClick,
		// whose level check shows the limit hint.
		for (int i = 0; i < btnLevel.Count; i++) {
			if (_bookChapter.chapter.turns[i] != null && PlayerManager.me.playerLevel >= ((ActivityTurn)_bookChapter.chapter.turns[i]).heroLevelLimit)
			{
				btnLevel[i].isEnabled = true;
				btnLevel[i].defaultColor = Color.white;
				btnLevel[i].tweenTarget.GetComponent<UISprite>().color = Color.white;
			}
			else
			{
				btnLevel[i].defaultColor = Color.gray;
				btnLevel[i].tweenTarget.GetComponent<UISprite>().color = Color.gray;
			}
		}
	}

	/// <summary>
	/// 活动日常倒计时
	/// </summary>
	/// <param name="index"></param>
	/// <returns></returns>
	private IEnumerator _TimeCount(int index)
	{
		while (_coroutineIndex == index)
		{
			if (!txtTime.gameObject.activeSelf)
			{
				yield break;
			}
			if (_down.remain_time >= 0)
			{
				txtTime.text = TimeManager.instance.ChangeTime(_down.remain_time);
				yield return new WaitForSeconds(1);
				_down.remain_time--;
			}
			else
			{
				goTimeParent.SetActive(false);
				yield break;
			}
		}
	}
}
