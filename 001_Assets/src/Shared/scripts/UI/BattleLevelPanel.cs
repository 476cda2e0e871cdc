/*
 * Drives a battle level panel for the current `_bookTurn` and branches on its type (Normal, Elite,
 * Activity, Prediction) to set stars, remaining-count labels, wipe buttons and fight flow. `_Init`
 * hooks the button clicks and a BookManager "UPDATE_CHAPTER" listener that re-runs the refresh,
 * and `_Dispose` removes the same handlers. A refresh runs the base `_UpdateLevelPanel`, then
 * `_UpdateWipeStatus`, then `_UpdateTrunStatus`, all reading per-turn data from BookManager. Click
 * handlers send PureMVC notifications whose payload is the turn, a count and 1, or send a reset
 * request after an alert is confirmed.
 */
using UnityEngine;
using PureMVC.Patterns;
using System;
using Basic.Managers;
using Basic;
public class BattleLevelPanel : BaseBattleLevelPanel {
#region common variable
    public const int WIPE_VIP_LEVEL = 0;
    /// <summary>
    /// Stars a turn needs before the wipe controls are shown; a turn with 2 stars keeps
    /// `goWipeParent` hidden.
    /// </summary>
    public const int WIPE_STAR_LEVEL = 3;
    public const int INIT_LEVEL = 2;
    /// <summary>
    /// Caps the Normal multi-wipe count, and a computed count of 0 is replaced by this cap, so 0
    /// and 25 both become 10.
    /// </summary>
    public const int MAX_WIPE_TIME = 10;
    public const int ELITE_MAX_WIPE_TIME = 3;
#endregion
#region common variable
    private Layout_BattleLevelPanel _mLayout;
    /// <summary>
    /// Activity data and active turn are only overwritten when a lookup returns non-null, so they
    /// keep the last found value between refreshes until `_Dispose` clears them.
    /// </summary>
    private ActivityData _down;
    private NetProtocol.ActiveTurn _turn;
    private int _star;
    private int _remainWipeTimes;
    /// <summary>
    /// Starting value only; `_Init` and every ten-wipe click overwrite it from the VIP template
    /// table.
    /// </summary>
    private int WIPE10_VIP_LEVEL = 4;
    #endregion
    #region public variable

    /// <summary>
    /// Fetches the layout component on first use and caches it; the public properties below forward
    /// to it.
    /// </summary>
    private Layout_BattleLevelPanel _layout
    {
        get {
            if(_mLayout == null)
			{
				_mLayout = GetComponent<Layout_BattleLevelPanel>();
			}
			return _mLayout;
        }
    }

    public UIButton btnWebClose {
		get{
			return _layout.btnWebClose;
		}
    }

    public UIButton btnWipe {
		get{
			return _layout.btnWipe;
		}
    }

    public UIButton btnWipe10 {
		get{
			return _layout.btnWipe10;
		}
    }

    public UIButton btnAddEliteTime {
		get{
			return _layout.btnAddEliteTime;
		}
    }

    public UISprite spWipe {
		get{
			return _layout.spWipe;
		}
    }

    public UISprite spWipe10 {
		get{
			return _layout.spWipe10;
		}
    }

    public GameObject goWipeParent {
		get{
			return _layout.goWipeParent;
		}
    }

    public GameObject goRemainWipeTimesParent {
		get{
			return _layout.goRemainWipeTimesParent;
		}
    }

    public UILabel txtWipeCount {
		get{
			return _layout.txtWipeCount;
		}
    }

    public UILabel txtRemainWipeTimes {
		get{
			return _layout.txtRemainWipeTimes;
		}
    }

    public UILabel txtEliteRemainTimes {
		get{
			return _layout.txtEliteRemainTimes;
		}
    }

    public GameObject goEliteEnterCount {
		get{
			return _layout.goEliteEnterCount;
		}
    }

    public float scale {
		get{
			return _layout.scale;
		}
    }

	public UIButton btnBestRecord {
		get {
			return _layout.btnBestRecord;
		}
	}

	public UILabel txtPlayerName {
		get {
			return _layout.txtPlayerName;
		}
	}

	public UILabel txtPlayerLv {
		get {
			return _layout.txtPlayerLv;
		}
	}

    /// <summary>
    /// Searched by child name on every access, not cached.
    /// </summary>
    private UILabel _txtEnemy {
		get{
			return UIUtil.GetChildByName<UILabel>(gameObject, "txtEnemy", true);
		}
    }

    private UILabel _txtEnergy {
		get{
			return UIUtil.GetChildByName<UILabel>(gameObject, "txtEnergy", true);
		}
    }
    #endregion
    #region mono
	/// <summary>
	/// Calls base setup first, then wires handlers and puts the panel in a neutral state; wipe
	/// controls, elite counts and labels stay hidden or empty until a refresh fills them.
	/// </summary>
	protected override void _Init ()
	{
	    base._Init();
		
	    Pool.GetComponent<UIEventListener>(btnWipe).onClick += _OnClickWipe;
	    Pool.GetComponent<UIEventListener>(btnWipe10).onClick += _OnClickWipe10;
		Pool.GetComponent<UIEventListener>(btnAddEliteTime).onClick += _OnClickAddEliteTime;
		
		Pool.GetComponent<UIEventListener>(btnBestRecord).onClick += _OnClickBtnBestRecord;

	    EventManager.AddListener(BookManager.instance, "UPDATE_CHAPTER", _OnLevelUpdata);

        spWipe.color = PlayerManager.me.playerVipLevel >= WIPE_VIP_LEVEL ? Color.white : Color.gray;
        // Takes the first VIP template item flagged `can_wipe_ten_times == 1` and uses its level
        // as the ten-wipe threshold.
        var item = Array.Find<VipTplItem>(TPLManager.instance.vipTplItems, (VipTplItem item1) => { return item1.can_wipe_ten_times == 1; });
        WIPE10_VIP_LEVEL = item.vip_level;

        // The web close button may be absent from a layout, so it is checked before use.
        if (btnWebClose)
        {
            btnWebClose.gameObject.SetActive(false);
        }
        btnClose.gameObject.SetActive(true);
        goWipeParent.SetActive(false);
        goRemainWipeTimesParent.SetActive(true);
        _resetWipeGoods();
        goEliteEnterCount.SetActive(false);
		btnAddEliteTime.gameObject.SetActive (false);
		txtWipeCount.text = string.Empty;
        txtEliteRemainTimes.text = string.Empty;
	}

    /// <summary>
    /// Event arguments are ignored; any chapter update triggers a full refresh.
    /// </summary>
    private void _OnLevelUpdata(params object[] args) {
        UpdateLevelPanel();
    }

    private void _resetWipeGoods() {
        // Negative item counts are clamped to 0 before display and before later wipe calculations.
        _remainWipeTimes = Math.Max(ItemManager.instance.GetWipeGoodsNum(), 0);
        this.txtRemainWipeTimes.text = _remainWipeTimes.ToString();
    }
    /// <summary>
    /// Removes exactly the handlers `_Init` added, so a reused panel does not fire them twice, and
    /// drops cached activity references before base teardown.
    /// </summary>
    protected override void _Dispose ()
	{
        Pool.GetComponent<UIEventListener>(btnWipe).onClick -= _OnClickWipe;
        Pool.GetComponent<UIEventListener>(btnWipe10).onClick -= _OnClickWipe10;
		Pool.GetComponent<UIEventListener>(btnAddEliteTime).onClick -= _OnClickAddEliteTime;
		Pool.GetComponent<UIEventListener>(btnBestRecord).onClick -= _OnClickBtnBestRecord;
		EventManager.RemoveListener(BookManager.instance, "UPDATE_CHAPTER", _OnLevelUpdata);
		_down = null;
		_turn = null;
	    base._Dispose();
	}

	private void _OnClickAddEliteTime(GameObject go)
	{
		Audio.PlayClickOk();
		NetProtocol.Turn_data turnData = BookManager.instance.GetTurnData(_bookTurn);
		// The VIP table is indexed directly by the player's VIP level; with `reset_elite_times` 2
		// and 2 breaks today, the alert shows and no reset is offered.
		if(turnData.break_times_today >= TPLManager.instance.vipTplItems[PlayerManager.me.playerVipLevel].reset_elite_times)
		{
			Pool.GetUI<Alert>("GUI_Alert").ShowDiamondNotEnough(OTManager.Get("copy_elite_trun_reset_times_out"));
			return;
		}
		Log.Debug("turnData.break_times_today" + turnData.break_times_today);
		ShowResetEliteLevel(_bookTurn, turnData);
		
	}

	private void ShowResetEliteLevel(Config.BookTurn turn , NetProtocol.Turn_data turnData)
	{
		// The price shown is for the next break (`break_times_today + 1`), and the diamond check
		// runs again inside the confirm callback, so the balance at confirm time decides whether
		// request 12905 is sent.
		Pool.GetUI<Alert>("GUI_Alert").SetAlertInfo(OTManager.Get("copy_reset_elite_level_tips", new string[2]{BookManager.instance.GetEliteBreakDiamond(turnData.break_times_today + 1).ToString(), turnData.break_times_today.ToString()}), delegate() {
			if(PlayerManager.me.playerDiamond >= BookManager.instance.GetEliteBreakDiamond(turnData.break_times_today + 1))
			{
				Basic.Managers.ProtocolManager.Send(12905, new NetProtocol.Reset_Elite_Wipe_TimeUp(){turn_id = turn.id, type = (byte)turn.type});
			}
			else
			{
				Pool.GetUI<Alert>("GUI_Alert").ShowDiamondNotEnough(string.Empty);
			}
			
		}, null);
	}
    /// <summary>
    /// Public refresh; does nothing until a turn has been assigned.
    /// </summary>
    public void UpdateLevelPanel() {
        if (_bookTurn != null) {
            _UpdateLevelPanel(false);
        }
    }
    /// <summary>
    /// Base content is updated first, then wipe state, then turn status.
    /// </summary>
    protected override void _UpdateLevelPanel(bool playAudio = true) {
        base._UpdateLevelPanel(playAudio);
        _UpdateWipeStatus();
        _UpdateTrunStatus(); 
    }

	protected override void _OnCloseClick (GameObject go)
	{
        // Normal and Elite turns close through the battle panel notification; every other type
        // uses the activity one.
        if (_bookTurn.type == DotaType.Normal || _bookTurn.type == DotaType.Elite) {
            Facade.Instance.SendNotification("HIDE_BATTLE_LEVEL_PANEL");
            
        }
        else {
            Facade.Instance.SendNotification("HIDE_ACTIVITY_LEVEL_PANEL");
            
        }
	}

	protected override void _OnFightClick (GameObject go)
	{
	    // Stamina is checked before the fight-count check, so a player short on stamina sees that
	    // alert first.
	    if (PlayerManager.me.playerPhysicalStrength < _bookTurn.turn.vit) {
            Pool.GetUI<Alert>("GUI_Alert").ShowPsNotEnough(string.Empty);
		    return;
        }
		
		NetProtocol.Turn_data turnData = BookManager.instance.GetTurnData(_bookTurn);
		// Only Elite chapters are limited here; missing turn data counts as no fights yet and is
		// allowed.
		if(_bookTurn.chapter.type == DotaType.Elite && turnData != null && _bookTurn.turn.maxTimes - turnData.wipe_times_today <= 0)
		{
			Hint.Show(OTManager.Get("copy_turn_fight_times_out"));
			return;
		}

		// Activity and Prediction open formation type 100 with the activity id, other types use
		// type 1; both confirm into `FightDelegate`.
		if(_bookTurn.type == DotaType.Activity || _bookTurn.type == DotaType.Prediction)
		{
            var moduleArgument = new MutualFormation();
            moduleArgument.type = 100;
            moduleArgument.id = (int)_bookTurn.chapter.chapter.activityType;
            moduleArgument.onConfirm = FightDelegate;
            ModuleManager.instance.AddAdditionalModule(typeof(FormationModule), moduleArgument);
			return;
		}
		
        var moduleArgument2 = new MutualFormation();
        moduleArgument2.type = 1;
	    moduleArgument2.onConfirm = FightDelegate;
        ModuleManager.instance.AddAdditionalModule(typeof(FormationModule), moduleArgument2);
	}

    /// <summary>
    /// Activity and Prediction fights go through the activity notification; others first hide this
    /// panel, then enter the copy fight.
    /// </summary>
    protected override void FightDelegate() {
        if(_bookTurn.type == DotaType.Activity || _bookTurn.type == DotaType.Prediction)
        {
            Facade.Instance.SendNotification("ENTER_ACTIVITY_FIGHT", _bookTurn);
        }
        else
        {
            Facade.Instance.SendNotification("HIDE_BATTLE_LEVEL_PANEL");
            Facade.Instance.SendNotification("BOOK_ENTER_COPY_FIGHT", _bookTurn);
        }
    }

    private void _UpdateTrunStatus() {
        // Visibility follows the chapter type, while other checks here use the turn type.
        if (_bookTurn.chapter.type == DotaType.Elite)
        {
            goEliteEnterCount.SetActive(true);
        }
        else {
            goEliteEnterCount.SetActive(false);   
        }
        txtPhyNeed.text = _bookTurn.turn.vit.ToString();
    }

    /// <summary>
    /// Resets every star to the unearned sprite and hides wipe controls first, then each type
    /// branch reveals what its data allows.
    /// </summary>
    private void _UpdateWipeStatus() {
        _resetWipeGoods();
        goWipeParent.SetActive(false);
		btnAddEliteTime.gameObject.SetActive (false);
		for (int i = 0; i < Stars.Count; i++)
		{
			Stars[i].gameObject.SetActive(true);
			Stars[i].spriteName = "pt_xing_big_2";
		}
		
		// Prediction hides stars and remaining counts, then leaves at the type check below without
		// showing wipe controls.
		if(_bookTurn.type == DotaType.Prediction)
		{
			goRemainWipeTimesParent.SetActive(false);
			for (int i = 0; i < Stars.Count; i++)
			{
				Stars[i].gameObject.SetActive(false);
			}
		}
		
        var turnData = BookManager.instance.GetTurnData(_bookTurn);

		if(_bookTurn.type == DotaType.Elite) {
			txtEliteRemainTimes.gameObject.SetActive(true);
		    if(turnData != null) { 
				// With `maxTimes` 3 and 1 wipe today this shows "2/3"; the `Min` keeps the
				// remainder from exceeding `maxTimes`.
				txtEliteRemainTimes.text = Mathf.Min(_bookTurn.turn.maxTimes - turnData.wipe_times_today, _bookTurn.turn.maxTimes) + "/" + _bookTurn.turn.maxTimes;
				// The add-times button appears only when today's uses exactly equal the maximum.
				if(_bookTurn.turn.maxTimes == turnData.wipe_times_today)
				{
					btnAddEliteTime.gameObject.SetActive(true);
				}
			}
			else
			{
				btnAddEliteTime.gameObject.SetActive(false);
				txtEliteRemainTimes.text = _bookTurn.turn.maxTimes+"/"+ _bookTurn.turn.maxTimes;
			}
		}
		else
		{
			txtEliteRemainTimes.gameObject.SetActive(false);
		}

		if(_bookTurn.type == DotaType.Activity) 
		{
			if(BookManager.instance.GetActivityData((int)_bookTurn.chapter.chapter.activityType) != null)
			{
				_down = BookManager.instance.GetActivityData((int)_bookTurn.chapter.chapter.activityType);
			}
			if(BookManager.instance.GetActiveTurn(_down, BookManager.instance.currentCopyID) != null)
			{
				_turn = BookManager.instance.GetActiveTurn(_down, BookManager.instance.currentCopyID);
			}
			// Earned activity stars fill the first sprites; with no active turn the star count is
			// 0.
			if(_turn != null)
			{
				_star = _turn.star;
			}
			else
			{
				_star = 0;
			}
			if( _turn != null )
			{
				for (int i = 0; i < _turn.star; i++)
				{
					Stars[i].spriteName = "pt_xing_big_1";
				}
			}

			// Below 3 stars the method returns here, skipping the shared Normal/Elite/Activity
			// section as well.
			if(_star < WIPE_STAR_LEVEL) return;
			goWipeParent.SetActive(true);
			
			// Remaining activity count is `maxTimes - fightcount`, floored at 0; for example, max
			// 5 with 7 fights shows 0.
			int count = _bookTurn.turn.maxTimes - _down.fightcount;
			
			if(count >= 0) { 
				txtWipeCount.text = OTManager.Get("copy_turn_wipped_times", new string[]{count.ToString()});
			}
			else {
				count = 0;
				txtWipeCount.text = OTManager.Get("copy_turn_wipped_times", new string[]{count.ToString()});
			}
		}
		
		// Activity turns that reach this point run the shared section too, so turn-data stars can
		// repaint the star sprites.
		if(_bookTurn.type != DotaType.Normal && _bookTurn.type != DotaType.Elite && _bookTurn.type != DotaType.Activity) {
			return;
		}
		if(turnData != null) {
			for (int i = 0; i < turnData.star; i++)
			{
				Stars[i].spriteName = "pt_xing_big_1";
			}
		}
        // Wipe controls require turn data with at least 3 stars.
        if (turnData == null || turnData.star < WIPE_STAR_LEVEL) return;
		goWipeParent.SetActive(true);
        if (_bookTurn.type == DotaType.Elite) {
            // Elite label shows the remaining count, but 0 remaining shows `maxTimes`: with max 3,
            // 1 used shows 2 and 3 used shows 3.
            txtWipeCount.text =  OTManager.Get("copy_turn_wipped_times", new string[]{Mathf.Min((_bookTurn.turn.maxTimes - turnData.wipe_times_today == 0) ? _bookTurn.turn.maxTimes : _bookTurn.turn.maxTimes - turnData.wipe_times_today, _bookTurn.turn.maxTimes).ToString()});
        }
        else if(_bookTurn.type == DotaType.Normal){
            // Normal label uses the wipe goods count capped at 10, with 0 shown as 10: 4 shows 4
            // and 0 shows 10.
            txtWipeCount.text = OTManager.Get("copy_turn_wipped_times", new string[]{Math.Min(_remainWipeTimes == 0 ? MAX_WIPE_TIME : _remainWipeTimes, MAX_WIPE_TIME).ToString()});
        }

        if (PlayerManager.me.playerVipLevel >= WIPE_VIP_LEVEL) {
            spWipe.color = Color.white;
        }
        else {
            spWipe.color = Color.gray;
        }
    }
    #endregion
    #region ui press handler
    /// <summary>
    /// Single wipe sends a count of 1; Activity turns use their own notification with the same
    /// payload shape.
    /// </summary>
    private void _OnClickWipe(GameObject go) {
        Audio.PlayClickOk();

        if(_bookTurn.type == DotaType.Activity)	
        {		
            Facade.Instance.SendNotification("WIPE_ACTIVITY_FIGHT", new object[] {_bookTurn, 1, 1});
            return;
        }
        Facade.Instance.SendNotification("BOOK_WIPE_COPY", new object[] {_bookTurn, 1, 1});
        
    }

    private void _OnClickWipe10(GameObject go) {
        Audio.PlayClickOk();
        // The threshold is looked up again on each click, so template changes after `_Init` are
        // respected.
        var item = Array.Find<VipTplItem>(TPLManager.instance.vipTplItems, (VipTplItem item1) => { return item1.can_wipe_ten_times == 1; });
        WIPE10_VIP_LEVEL = item.vip_level;
        if (PlayerManager.me.playerVipLevel < WIPE10_VIP_LEVEL) {
            Pool.GetUI<Alert>("GUI_Alert").ShowDiamondNotEnough(OTManager.Get("copy_vip_limit", new string[]{WIPE10_VIP_LEVEL.ToString()}));
			return;
        }
		
        if(_bookTurn.type == DotaType.Normal) {
            // Count is free wipes for the VIP level plus wipe goods minus the series
            // `left_wipe_times`; 5 + 3 - 2 = 6 sends 6, while 0 or 15 sends 10.
            int remainCount = TPLManager.instance.vipTplItems[PlayerManager.me.playerVipLevel].free_wipe_times + ItemManager.instance.GetWipeGoodsNum() - BookManager.instance.GetSeriesData(_bookTurn.type).left_wipe_times;
            Facade.Instance.SendNotification("BOOK_WIPE_COPY", new object[] {_bookTurn, Math.Min((remainCount == 0 ? MAX_WIPE_TIME : remainCount), MAX_WIPE_TIME), 1});
			return;
		}
		
		if(_bookTurn.type == DotaType.Elite) {
			// Elite count uses the same rule as its label: remaining times, or `maxTimes` when
			// none remain.
			int remainCount = _bookTurn.turn.maxTimes - BookManager.instance.GetTurnData(_bookTurn).wipe_times_today;
			Facade.Instance.SendNotification("BOOK_WIPE_COPY", new object[] {_bookTurn, Mathf.Min(remainCount == 0 ? _bookTurn.turn.maxTimes : remainCount, _bookTurn.turn.maxTimes), 1});
			return;
		}
		
		if(_bookTurn.type == DotaType.Activity)
		{
			int runCount = _down.fightcount;
			// Activity sends `maxTimes - fightcount` without the floor used for the label.
			Facade.Instance.SendNotification("WIPE_ACTIVITY_FIGHT", new object[] {_bookTurn, _bookTurn.turn.maxTimes - _down.fightcount, 1});
		}
    }

    protected override void _UpdateBoss(bool playAudio = true) {
        // Prediction shows the first `order0` entry marked as boss and always passes true instead
        // of `playAudio`.
        if (_bookTurn.type == DotaType.Prediction)
        {
            _UpdateBoss(_bookTurn.turn.order0.Find((item) => { return item.isBoss; }), true);
        }
        else
        {
            base._UpdateBoss(playAudio);
        }
	}

    protected override void _UpdateEnemies() {
        // Prediction lists recommended heroes from the chapter in a single row; ids with no hero
        // template leave their slot unchanged.
        if (_bookTurn.type == DotaType.Prediction) {
            _txtEnemy.text = OTManager.Get("recommend_hero");
            var enemies = _bookTurn.chapter.chapter.referHeros;
            enemyPhalanx.Reset(1, enemies.Count, enemies.Count);
            for (var i = 0; i < enemies.Count; i++) {
                var tplItem = HeroManager.instance.GetHeroTplItem((int)enemies[i]);
                if (tplItem != null) {
                    var heroPhoto = Pool.GetComponent<HeroPhoto>(enemyPhalanx.items[i]);
                    heroPhoto.UpdateContent(tplItem.icon.ToString());
                    // Grade and star widgets are hidden when present, since only the template id
                    // is set on the data.
                    if (heroPhoto.txtGrade != null) {
                        heroPhoto.txtGrade.gameObject.SetActive(false);
                    }
                    if (heroPhoto.phxStar != null) {
                        heroPhoto.phxStar.gameObject.SetActive(false);
                    }
                    var data = new HeroDynamicData();
                    data.tplID = tplItem.tplID;
                    heroPhoto.UpdateContent(data, false, 0);
                }
            }
        }
        else
        {
            _txtEnemy.text = OTManager.Get("enemies");
            base._UpdateEnemies();
        }
        // The energy label is set for every turn type, after either enemy branch.
        _txtEnergy.text = OTManager.Get("gui_stamina");
    }

    protected override void _UpdateRewards() {
        base._UpdateRewards();
    }

	private void _OnClickBtnBestRecord(GameObject go)
	{

	}
    #endregion
}
