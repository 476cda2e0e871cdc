/*
 * Shows the detail view for one guild expedition chapter: title, attempts left, a cost label, up
 * to six difficulty buttons and a cooldown countdown. InitContent stores the BookChapter, and
 * UpdateContent then refreshes the buttons before the cooldown. Both steps re-read the activity
 * data from BookManager into _down, and a null result keeps the previous value. A difficulty click
 * checks attempts, cooldown and player level in that order before it sends
 * SHOW_ACTIVITY_LEVEL_PANEL. The countdown coroutine is tied to _coroutineIndex, so only the most
 * recently started one keeps running.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Config;
using DG.Tweening;
using UnityEngine;

public class GuildExpeditionDetailPanel : Panel
{
	private UILabel _txtLeftNum;
	private UILabel _txtVitCost;
	private UILabel _txtTitle;
	private UILabel _txtNextEntryTime;
	private UILabel _txtTime;
	
	private List<UIButton> _btnDifficulty;
	private List<UILabel> _txtDifficulty;
	
	private Config.BookChapter _bookChapter;

	private ActivityData _down;

	private bool _isOpen;

	private bool _shouldUpdate;
	
	/// <summary>
	/// Generation counter for _TimeCount. Each refresh increments it, and any countdown started
	/// under an older value ends at its next loop check.
	/// </summary>
	private int _coroutineIndex;
    /// <summary>
    /// Localized difficulty names cached per button index and filled on first use, one slot for
    /// each of the six buttons.
    /// </summary>
    private string[] difficultyStr = new string[6];

    string levelLock = string.Empty;

	protected override void _PreStart ()
	{
		hasMask = true;
	}

	protected override void _Init ()
	{
		_InitReference ();
		_btnDifficulty.ForEach (x => 
		{
			Pool.GetComponent<UIEventListener> (x).onClick += _OnClickBtnDifficulty;
		}
		);
		Pool.GetComponent<UIEventListener> (Mask).onClick += OnMaskClick;
	}

	private void _InitReference ()
	{
		UILabel[] labels = GetComponentsInChildren<UILabel> (true);
		_txtLeftNum = UIUtil.GetComponentByName<UILabel> (labels, "leftToday");
		_txtVitCost = UIUtil.GetComponentByName<UILabel> (labels, "Title");
		_txtTitle = UIUtil.GetComponentByName<UILabel> (labels, "txtTitle");
		// Buttons and labels are gathered by name prefix with range arguments 1 and 6. Their list
		// positions are the indices used for _bookChapter turns.
		_btnDifficulty = UIUtil.GetChildrenByName<UIButton> (gameObject, "btnDifficulty", 1, 6, true);
		_txtDifficulty = UIUtil.GetChildrenByName<UILabel> (gameObject, "txtDifficulty", 1, 6, true);
		_txtNextEntryTime = UIUtil.GetChildByName<UILabel> (gameObject, "txtNextEntryTime", true);
		_txtTime = UIUtil.GetChildByName<UILabel> (gameObject, "txtNextEntryTime", true);
	}

	protected override void _Dispose ()
	{
		_btnDifficulty.ForEach (x => 
		{
			Pool.GetComponent<UIEventListener> (x).onClick -= _OnClickBtnDifficulty;
		}
		);
		Pool.GetComponent<UIEventListener> (Mask).onClick -= OnMaskClick;
	}
	
	public void InitContent (Config.BookChapter bookChapter)
	{
		_bookChapter = bookChapter;
		UpdateContent ();
	}

	public void UpdateContent ()
	{
		_UpdateGuildExpeditionDetailPanel ();
		_UpdateGuildExpeditionCdTime ();
	}
	
	private void _OnClickBtnDifficulty (GameObject go)
	{
		// Clicks do nothing until activity data has been loaded into _down.
		if (_down == null) {
			return;
		}
		// The position of the clicked button in the list selects the turn, so button i maps to
		// turns[i].
		int index = _btnDifficulty.FindIndex (x => x.gameObject == go);
		ActivityTurn activityTurn = (ActivityTurn)_bookChapter.turns [_btnDifficulty.FindIndex (item => item.gameObject == go)].turn;
		
		// The attempt limit comes from the clicked turn, compared with the shared fightcount. For
		// example, with maxTimes 3 and fightcount 3 the click is refused.
		if (_down.fightcount >= activityTurn.maxTimes) {
			Hint.Show (Basic.Managers.OTManager.Get ("activity_fight_time_end"));
			return;
		} 
		// Any remaining cooldown blocks entry, even when attempts are left.
		if (_down.remain_time > 0) {
			Hint.Show (Basic.Managers.OTManager.Get ("activity_fight_time_cd"));
			return;
		}
		Audio.PlayClickOk ();
		// A null turn, or a player level below heroLevelLimit, shows a hint that includes the
		// required level.
		if (_bookChapter.chapter.turns [index] != null && PlayerManager.me.playerLevel >= (_bookChapter.chapter.turns [index] as ActivityTurn).heroLevelLimit) {
			Audio.PlayClickOk ();
			PureMVC.Patterns.Facade.Instance.SendNotification ("SHOW_ACTIVITY_LEVEL_PANEL", _bookChapter.turns [index], "BOOK_GOTO_CHAPTER_FIXED");
			GetDataOnce.hadGetData_high_copy_active = true;
		} else {
			Hint.Show (Basic.Managers.OTManager.Get ("activity_level_enter_limit", (_bookChapter.chapter.turns [index] as ActivityTurn).heroLevelLimit.ToString ()));
		}
	}

	private void OnMaskClick (GameObject go)
	{
		Audio.PlayClickOk ();
        PureMVC.Patterns.Facade.Instance.SendNotification("HIDE_GUILD_EXPEDITION_DETAIL_PANEL");
	}
	
	private void _UpdateGuildExpeditionCdTime ()
	{
		// Only a non-null result replaces _down, so previously loaded data stays in use.
		if (BookManager.instance.GetActivityData ((int)_bookChapter.chapter.activityType) != null) {
			_down = BookManager.instance.GetActivityData ((int)_bookChapter.chapter.activityType);
		}
        // The cost text is built from the constant 6.
        _txtVitCost.text = Basic.Managers.OTManager.Get("gui_GEDP_cost", 6.ToString());
		if (_down != null) {
			// Attempts left are turns[0].maxTimes minus fightcount, e.g. 3 - 1 = 2. Without data
			// the full maxTimes is shown.
			_txtLeftNum.text = Basic.Managers.OTManager.Get ("gui_GEDP_lefttoday", ((_bookChapter.chapter.turns [0] as ActivityTurn).maxTimes - _down.fightcount).ToString ());
		} else {
			_txtLeftNum.text = Basic.Managers.OTManager.Get ("gui_GEDP_lefttoday", (_bookChapter.chapter.turns [0] as ActivityTurn).maxTimes.ToString ());
		}
		// Incrementing before a new countdown starts makes any running _TimeCount loop exit.
		_coroutineIndex++;
		if (_down != null) {
			if (_down.remain_time > 0 && _down.fightcount < _bookChapter.chapter.turns [0].maxTimes) {
				_txtNextEntryTime.gameObject.SetActive (true);
				// Unity cannot start a coroutine on an inactive object, so the countdown starts
				// only when this panel and its root are active.
				if (gameObject.activeSelf && transform.root.gameObject.activeSelf) {
					_txtTime.text = Basic.Managers.OTManager.Get ("gui_GEDP_time", TimeManager.instance.ChangeTime (_down.remain_time));
					StartCoroutine (_TimeCount (_coroutineIndex));
				}
			} else {
				_txtNextEntryTime.gameObject.SetActive (false);
				_txtTime.text = string.Empty;
			}
		}
	}
	
	/// <summary>
	/// Refreshes the title, the attempts text and the difficulty buttons. Buttons beyond the number
	/// of turns are hidden.
	/// </summary>
	private void _UpdateGuildExpeditionDetailPanel ()
	{
		_txtTitle.text = _bookChapter.chapter.name;
		if (BookManager.instance.GetActivityData ((int)_bookChapter.chapter.activityType) != null) {
			_down = BookManager.instance.GetActivityData ((int)_bookChapter.chapter.activityType);
		}

		ActivityTurn normal = _bookChapter.chapter.turns [0] as ActivityTurn;

        levelLock = Basic.Managers.OTManager.Get("activity_level_lock");
		if (_down != null) {
			_txtLeftNum.text = Basic.Managers.OTManager.Get ("gui_GEDP_lefttoday", ((_bookChapter.chapter.turns [0] as ActivityTurn).maxTimes - _down.fightcount).ToString ());
		} else {
			_txtLeftNum.text = Basic.Managers.OTManager.Get ("gui_GEDP_lefttoday", (_bookChapter.chapter.turns [0] as ActivityTurn).maxTimes.ToString ());
			_txtTime.text = string.Empty;
			_txtNextEntryTime.gameObject.SetActive (false);
		}
		// Iterates over min(turns, buttons). With 4 turns and 6 buttons, buttons 0 to 3 are set up
		// here and buttons 4 and 5 are hidden below.
		for (int i = 0; i < Mathf.Min(_bookChapter.chapter.turns.Count,_btnDifficulty.Count); i++) {
			// Reachable difficulties are tinted white and locked ones gray, on both the button
			// default color and its sprite.
			if (_bookChapter.chapter.turns [i] !=null && PlayerManager.me.playerLevel >= (_bookChapter.chapter.turns [i]as ActivityTurn).heroLevelLimit) {
				_btnDifficulty [i].defaultColor = Color.white;
				_btnDifficulty [i].tweenTarget.GetComponent<UISprite> ().color = Color.white;
			} else {
				_btnDifficulty [i].defaultColor = Color.gray;
				_btnDifficulty [i].tweenTarget.GetComponent<UISprite> ().color = Color.gray;
			}

            // The localization key is "activity_difficulty" followed by the index, looked up once
            // per slot.
            if (string.IsNullOrEmpty(difficultyStr[i]))
            {
                difficultyStr[i] = Basic.Managers.OTManager.Get("activity_difficulty" + i);
            }
            // A turn locked by level shows the shared lock text instead of its difficulty name.
            if (PlayerManager.me.playerLevel < (_bookChapter.chapter.turns[i] as ActivityTurn).heroLevelLimit)
            {
                _txtDifficulty[i].text = levelLock;
            }
            else
            {
                _txtDifficulty[i].text = difficultyStr[i];
            }
            if (!_btnDifficulty[i].gameObject.activeSelf)
            {
                _btnDifficulty[i].gameObject.SetActive(true);
            }
		}
        if (_btnDifficulty.Count > Mathf.Min(_bookChapter.chapter.turns.Count, _btnDifficulty.Count))
        {
            for (int i = Mathf.Min(_bookChapter.chapter.turns.Count, _btnDifficulty.Count); i < _btnDifficulty.Count; i++)
            {
                _btnDifficulty[i].gameObject.SetActive(false);
            }
        }
	}

	
	/// <summary>
	/// Each tick shows remain_time, waits one second and decrements _down.remain_time, which the
	/// click handler also reads. It stops when the label is hidden, when a newer refresh changes
	/// _coroutineIndex, or once the value goes negative. For example, a start of 2 displays 2, 1
	/// and 0, then hides the label.
	/// </summary>
	IEnumerator _TimeCount (int index)
	{
		while (_coroutineIndex == index) {
			if (!_txtNextEntryTime.gameObject.activeSelf)
				yield break;
			if (_down.remain_time >= 0) {
				_txtTime.text = TimeManager.instance.ChangeTime (_down.remain_time);
				yield return new WaitForSeconds (1); 
				_down.remain_time--;
			} else {
				_txtTime.text = string.Empty;
				_txtNextEntryTime.gameObject.SetActive (false);
				yield break;
			}
		}
	}
}
