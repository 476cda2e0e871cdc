/*
 * Runs the formation screen where heroes are placed into front, middle and back columns before a
 * fight, or into numbered guild teams, with a second tab that shows guild mercenaries instead of
 * the player's heroes. All state is read from and written to the FormationProxy fetched from the
 * PureMVC facade on every access. _Init registers click and event handlers, sets up the team
 * buttons, may start the countdown, and renders through UpdateContent; _Dispose removes those
 * handlers. A fight click goes through an optional mercenary cost alert, then a hero count check,
 * then _FinishFormation, which saves through the proxy. Alerts opened on the way are kept in
 * _children so the countdown can destroy them when it quits the proxy at zero.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;

public class FormationPanel : Panel
{
	/// <summary>
	/// Only used as the divisor text in the per-team "count / max" labels; nothing in this panel
	/// stops a team from holding more heroes.
	/// </summary>
	public const int TEAMER_MAX_COUNT = 5;
	/// <summary>
	/// Columns are built two heroes per row, so a column of n heroes gets (n - 1) / 2 + 1 rows.
	/// </summary>
	public const int MAX_HEROS_PER_ROW= 2;
	
	private Layout_FormationPanel _mLayout = null;
    private UILabel _labelEnemyTeamPower = null;
    private UIPanel _uiScrollViewPanel = null;
	/// <summary>
	/// Cached on first use; every public pass-through property below goes through this getter, so
	/// the layout component must be on the same GameObject.
	/// </summary>
	private Layout_FormationPanel _layout{
		get{
			if (_mLayout == null){
				_mLayout = GetComponent<Layout_FormationPanel>();
			}
			return _mLayout;
		}
	}

    public UILabel txtPower { get { return _layout.txtPower; } }
    public AsynPhalanx firstPhalanx { get { return _layout.firstPhalanx; } }
    public AsynPhalanx secondPhalanx { get { return _layout.secondPhalanx; } }
    public AsynPhalanx thirdPhalanx { get { return _layout.thirdPhalanx; } }
	public AsynPhalanx firstMercenaryPhalanx { get { return _layout.firstMercenaryPhalanx; } }
    public AsynPhalanx secondMercenaryPhalanx { get { return _layout.secondMercenaryPhalanx; } }
    public AsynPhalanx thirdMercenaryPhalanx { get { return _layout.thirdMercenaryPhalanx; } }
    public UIButton btnClose { get { return _layout.btnClose; } }
    public UIButton btnWebClose { get { return _layout.btnWebClose; } }
    public UIButton btnFight { get { return _layout.btnFight; } }
    public UILabel txtfight { get { return _layout.txtfight; } }
    public UISprite imgFight { get { return _layout.imgFight; } }
    public UISprite imgConfirm { get { return _layout.imgConfirm; } }
    public UILabel txtExpeditionLimit { get { return _layout.txtExpeditionLimit; } }
    public int btnMenuSeletedDepth { get { return _layout.btnMenuSeletedDepth; } }
    public int btnMenuUnselectDepth { get { return _layout.btnMenuUnselectDepth; } }
	public UILabel txtShowTips { get {  return _layout.txtShowTips; } }
    public UILabel labelEnemyTeamPower
    {
        get 
        {
            // Found by child name and cached; if no such child exists the field stays null and the
            // search repeats on every access.
            if (null == _labelEnemyTeamPower)
            {
                _labelEnemyTeamPower = UIUtil.GetChildByName<UILabel>(gameObject, "atkValue", true);
            }
            return _labelEnemyTeamPower;
        }
    }
	/// <summary>
	/// Seconds left on the countdown. _Init overwrites it, _TimeCount decrements it, and _Dispose
	/// zeroes it.
	/// </summary>
	private int _time = 60;
	/// <summary>
	/// Text key formatted with the current seconds; it is chosen in _Init according to the
	/// formation type.
	/// </summary>
	private string _timeCountKey = string.Empty;
    private string _selectHeroNotice = null;
    /// <summary>
    /// Alerts opened by this panel, kept so the countdown can destroy them before it quits the
    /// proxy.
    /// </summary>
    private List<Panel> _children = new List<Panel>();
    public UIScrollView uiScrollView { get { return _layout.uiScrollView; } }
    public List<UISprite> animationLight { get { return _layout.animationLight; } }
    public Color hoverColor { get { return _layout.hoverColor; } }
    public string offsetSpriteName { get { return _layout.offsetSpriteName; } }
    public int offset { get { return _layout.offset; } }
    public Phalanx phalanxBtn { get { return _layout.phalanxBtn; } }
    public GameObject goTeamBtnParent { get { return _layout.goTeamBtnParent; } }
    public UIButton btnReset { get { return _layout.btnResetTeam; } }
    public UIButton btnGuildTeamSave { get { return _layout.btnGuildTeamSave; } }
    public UILabel txtTeamNum { get { return _layout.txtTeamNum; } }
    public Phalanx enemyPhalanx { get { return _layout.enemyPhalanx; } }
    public GameObject goTimeParent { get { return _layout.goTimeParent; } }
    public UILabel txtTimeCount { get { return _layout.txtTimeCount; } }
	private FormationProxy.FilterType _filterType;
	private bool canForceQuit;

    /// <summary>
    /// Rebuilt by _showSelectHero; it is filled only when the hero count is exactly 4 or 5 and is
    /// left empty otherwise.
    /// </summary>
    public List<GameObject> toturialGo = new List<GameObject>();
    /// <summary>
    /// Not cached: each access queries the facade. The as cast yields null if the registered object
    /// is not a FormationProxy.
    /// </summary>
    public FormationProxy proxy
    {
        get 
        {
            return PureMVC.Patterns.Facade.Instance.RetrieveProxy(FormationProxy.NAME) as FormationProxy;
        }
    }

    protected override void _Init()
    {
        // The countdown label starts hidden and is shown only in the modes below that run a timer.
        if(txtTimeCount != null)
            txtTimeCount.gameObject.SetActive(false);
        // The same delegate is removed in _Dispose, so this listener lives only as long as the
        // panel.
        Basic.Managers.EventManager.instance.AddEventListener<Action>(GuildManager.instance, "UPDATE_GUILD_MERCENARY", UpdateMercenaries);
		if (txtShowTips != null)
		{
			txtShowTips.text = Basic.Managers.OTManager.Get("treasure_limited_tips");
		}
		
		// The mercenary tab buttons are looked up only outside GuildTeamCopy. _Dispose and
		// UpdateContent repeat this test before touching _layerManager or those buttons.
		if(proxy.type != (int)FormationProxy.Type.GuildTeamCopy)
		{
			_InitForMercenary();
		}
		
		// TeamCopy starts from the time the proxy reports, and every other mode starts from 60.
		// Only TeamCopy and GuildTeamCopy actually start the timer below.
		if(proxy.type == (int)FormationProxy.Type.TeamCopy)
		{
			_time = proxy.teamCopyFormationRemainTime;
			_timeCountKey = "team_copy_formation_last_time";
		}
		else
		{
			_timeCountKey = "gui_GEDP_time";
			_time = 60;
		}
		// Highlight sprites start invisible; TeamFull fades them in and out.
		animationLight.ForEach(it => it.alpha = 0);
        _selectHeroNotice = Basic.Managers.OTManager.Get("select_hero_to_fight");
        Pool.GetComponent<UIEventListener>(btnClose.gameObject).onClick += _OnClickBtnClose;
        Pool.GetComponent<UIEventListener>(btnFight.gameObject).onClick += _OnClickBtnFight;
		Pool.GetComponent<UIEventListener>(btnGuildTeamSave.gameObject).onClick += _OnClickGuildTeamSave;

		// The loop below indexes items 0 to maxTeamCount - 1, so it relies on this call producing
		// at least that many buttons.
		phalanxBtn.Reset(proxy.maxTeamCount, 1, proxy.maxTeamCount);
		for (int i = 0; i < proxy.maxTeamCount; i++)
		{
			if(i == 0)
			{
				UIUtil.GetChildByName<UISprite>(phalanxBtn.items[0], "point").enabled = false;
			}
			Pool.GetComponent<UIEventListener>(phalanxBtn.items[i]).onClick += _OnClickTeam;
			// Team numbers are 1-based: the button at index 0 shows the text for key
			// "guild_team_1".
			UIUtil.GetChildByName<UILabel>(phalanxBtn.items[i], "teamNum").text = Basic.Managers.OTManager.Get("guild_team_" + (i + 1));
			phalanxBtn.items[i].GetComponent<UIButton>().isEnabled = true;
			// Only the first four buttons get a team color; any further button keeps its default
			// colors.
			switch (i)
			{
				case 0:
					UIUtil.SetButtonEnableColor(phalanxBtn.items[i].GetComponent<UIButton>(), GuildManager.instance.teamColor_1);
					break;
				case 1:
                    UIUtil.SetButtonEnableColor(phalanxBtn.items[i].GetComponent<UIButton>(), GuildManager.instance.teamColor_2);
					break;
				case 2:
                    UIUtil.SetButtonEnableColor(phalanxBtn.items[i].GetComponent<UIButton>(), GuildManager.instance.teamColor_3);
					break;
				case 3:
                    UIUtil.SetButtonEnableColor(phalanxBtn.items[i].GetComponent<UIButton>(), GuildManager.instance.teamColor_4);
					break;
			}
		}

        // When TeamCopy has no time left, the label stays hidden and no automatic quit is
        // scheduled.
        if (proxy.type == (int)FormationProxy.Type.TeamCopy && _time > 0)
        {
            txtTimeCount.gameObject.SetActive(true);
            StartCoroutine("_TimeCount");
        }

        if (proxy.type == (int)FormationProxy.Type.GuildTeamCopy)
        {
            txtTimeCount.gameObject.SetActive(true);
            txtTimeCount.text = Basic.Managers.OTManager.Get(_timeCountKey, _time.ToString());
            StartCoroutine("_TimeCount");
            _UpdateEnemyTeam(proxy.currentTeamNum);
            for (int i = 0; i < proxy.maxTeamCount; i++)
            {
                // Button i matches the enemy team whose teamId is i + 1. The button is disabled
                // when there is no such team, when the team has no heroes, or when GuildManager
                // reports it as unavailable.
                NetProtocol.PlayerTeams enemyTeam = proxy.enemy.Find(item => { return item.teamId == i + 1; });
                if (enemyTeam == null)
                {
                    phalanxBtn.items[i].GetComponent<UIButton>().isEnabled = false;
                }
                else if (enemyTeam.heros.Length > 0 && GuildManager.instance.IsTeamAvailable(enemyTeam))
                {
					phalanxBtn.items[i].GetComponent<UIButton>().isEnabled = true;
                }
                else
                {
                    phalanxBtn.items[i].GetComponent<UIButton>().isEnabled = false;
                }
            }
        }
		Pool.GetComponent<UIEventListener>(btnReset.gameObject).onClick += _OnClickBtnReset;
		if (btnWebClose)
		{
			btnWebClose.gameObject.SetActive(false);
		}
		btnClose.gameObject.SetActive(true);
        // Cached for GetScrollViewPanelCenter; a missing panel is only logged here.
        _uiScrollViewPanel = uiScrollView.gameObject.GetComponent<UIPanel>();
        if(_uiScrollViewPanel == null)
        {
            Log.Debug("UIScrollView Panel No Find ！！！");
        }
		UpdateContent();
        // The hero prompt fires 0.31 s later; _Dispose cancels it if the panel closes first.
        Invoke("_showSelectHero", 0.31f);
    }
    
    /// <summary>
    /// Registers both tab sprites with the same sprite name; Outline later marks whichever tab is
    /// current.
    /// </summary>
    void _InitLayerManager()
	{
        _layerManager = new MutualDepthController();
		_layerManager.Add(_imgBtnAllMyHeroes, "an_xuanxiang_2", 0);
        _layerManager.Add(_imgBtnAllGuildMercenaries, "an_xuanxiang_2", 0);
    }
	
	
	/// <summary>
	/// Must run before _InitLayerManager, because that method needs the sprites fetched here.
	/// </summary>
	private void _InitForMercenary()
	{
		_btnAllMyHeroes = UIUtil.GetChildByName<UIButton>(gameObject, "btnAllMyHeroes", true);
       _btnAllGuildMercenaries = UIUtil.GetChildByName<UIButton>(gameObject, "btnAllGuildMercenaries", true);
       _imgBtnAllMyHeroes = _btnAllMyHeroes.GetComponent<UISprite>();
       _imgBtnAllGuildMercenaries = _btnAllGuildMercenaries.GetComponent<UISprite>();
        _InitLayerManager();
        Pool.GetComponent<UIEventListener>(_btnAllMyHeroes.gameObject).onClick += _OnClickBtnAllMyHeroes;
        Pool.GetComponent<UIEventListener>(_btnAllGuildMercenaries.gameObject).onClick += _OnClickBtnAllGuildMercenaries;
    }

	/// <summary>
	/// Each pass decrements first and then shows the value. Starting at 3, the label reads 2, 1, 0
	/// at one-second steps; the next pass finds 0, shows 0 again, destroys the open alerts and
	/// calls proxy.Quit, about 3 s after the start.
	/// </summary>
	IEnumerator _TimeCount()
    {
        while (true)
        {
            if (_time > 0)
            {
                _time -= 1;
				string s = Basic.Managers.OTManager.Get(_timeCountKey, _time.ToString());
                txtTimeCount.text = txtTimeCount.text = s;
                yield return new WaitForSeconds(1);
            }
            else
            {
                string s = Basic.Managers.OTManager.Get(_timeCountKey, _time.ToString());
                txtTimeCount.text = txtTimeCount.text = s;
                // Alerts are destroyed before quitting so none stay on screen after the formation
                // closes.
                if (_children.Count > 0)
                {
                    foreach (var alert in _children)
                    {
                        Pool.Destroy(alert.gameObject);
                    }
                    _children.Clear();
                }
                proxy.Quit();
                yield break;
            }
        }
    }

	/// <summary>
	/// Turns the clicked button into a 1-based team number; a GameObject not in the list gives
	/// index -1 and only shows a hint.
	/// </summary>
	void _OnClickTeam(GameObject go)
	{
		int i = phalanxBtn.items.FindIndex(item => { return item == go; });
		if (i >= 0)
		{
			_OnClickTeam(i + 1);
		}
		else
		{
			Hint.Show("index下标不正确" + i);
		}
	}
	
	void _OnClickTeam(int teamNum)
	{
		proxy.ChangeTeam(teamNum);
	}
	
	/// <summary>
	/// The filtered list is fetched twice, and tutorial targets cover all slots of the three hero
	/// columns.
	/// </summary>
	void _showSelectHero()
	{
		Facade.Instance.SendNotification("SHOW_TEAMER");
		toturialGo.Clear();
		if (proxy.GetFilterHeroes(FormationProxy.FilterType.All).Count == 4 || proxy.GetFilterHeroes(FormationProxy.FilterType.All).Count == 5)
		{
            toturialGo.AddRange(firstPhalanx.items);
            toturialGo.AddRange(secondPhalanx.items);
            toturialGo.AddRange(thirdPhalanx.items);
		}
	}

    /// <summary>
    /// Undoes the registrations made in _Init, applying the same GuildTeamCopy tests so only
    /// objects that were created get touched.
    /// </summary>
    protected override void _Dispose()
    {
        Basic.Managers.EventManager.instance.RemoveEventListener<Action>(GuildManager.instance, "UPDATE_GUILD_MERCENARY", UpdateMercenaries);
		if(proxy.type != (int)FormationProxy.Type.GuildTeamCopy)
        	_layerManager.Reset();
        // Zeroing _time and stopping by name ends the countdown; both StartCoroutine calls used
        // the string name, which stopping by name requires.
        _time = 0;
        StopCoroutine("_TimeCount");
        Pool.GetComponent<UIEventListener>(btnClose.gameObject).onClick -= _OnClickBtnClose;
        Pool.GetComponent<UIEventListener>(btnFight.gameObject).onClick -= _OnClickBtnFight;
		Pool.GetComponent<UIEventListener>(btnGuildTeamSave.gameObject).onClick -= _OnClickGuildTeamSave;

		for (int i = 0; i < proxy.maxTeamCount; i++)
		{
			Pool.GetComponent<UIEventListener>(phalanxBtn.items[i]).onClick -= _OnClickTeam;
		}
		Pool.GetComponent<UIEventListener>(btnReset.gameObject).onClick -= _OnClickBtnReset;
        if (IsInvoking("_showSelectHero"))
        {
            CancelInvoke("_showSelectHero");
        }
		if(proxy.type != (int)FormationProxy.Type.GuildTeamCopy)
		{
			Pool.GetComponent<UIEventListener>(_btnAllMyHeroes.gameObject).onClick -= _OnClickBtnAllMyHeroes;
       	 	Pool.GetComponent<UIEventListener>(_btnAllGuildMercenaries.gameObject).onClick  -= _OnClickBtnAllGuildMercenaries;
		}
    }

	/// <summary>
	/// Adds up the heroes across every guild team. Saving and closing the module happens only when
	/// at least one hero is placed; otherwise the "team empty" hint is shown.
	/// </summary>
	private void _OnClickGuildTeamSave(GameObject go)
	{
		Audio.PlayClickOk();
		int heroNum = 0;
		foreach (List<HeroData> teamer in proxy.guildTeam.Values)
		{
			heroNum += teamer.Count;
		}
		if (heroNum != 0)
		{
			proxy.SaveAndQuit();
			Basic.Managers.ModuleManager.instance.RemoveAdditionalModule(typeof(FormationModule));
		}
		else
		{
			Hint.Show(Basic.Managers.OTManager.Get("guild_team_empty"));
		}
	}

	private void _OnClickBtnReset(GameObject go)
	{
		proxy.ResetTeam();
	}

    /// <summary>
    /// Starts one fade coroutine per highlight sprite, so all of them flash at the same time.
    /// </summary>
    public void TeamFull()
    {
        animationLight.ForEach(item => HighLight(item));
    }

    public void HighLight(UISprite sprite)
    {
        StartCoroutine(_HightLight(sprite));
    }

    /// <summary>
    /// Alpha rises from 0 to 0.99 over popOutTime and then falls back over the same span.
    /// Mathf.Lerp clamps its fraction, so a final frame that overshoots still gives at most 0.99. A
    /// last assignment forces exactly 0.
    /// </summary>
    IEnumerator _HightLight(UISprite sprite)
    {
        float time = 0;
        while (time < popOutTime)
        {
            yield return null;
            time += Time.deltaTime;
            sprite.alpha = Mathf.Lerp(0, 0.99f, time / popOutTime);
        }
        while (time > 0)
        {
            yield return null;
            time -= Time.deltaTime;
            sprite.alpha = Mathf.Lerp(0, 0.99f, time / popOutTime);
        }
        sprite.alpha = 0;
    }

    /// <summary>
    /// Public entry to the same path as the fight button, passing this panel's GameObject as the
    /// sender.
    /// </summary>
    public void OnClickBtnFight()
    {
        _OnClickBtnFight(gameObject);
    }

    /// <summary>
    /// With a nonzero cost, an alert shows the cost, the owning player's name and the mercenary's
    /// name, and confirming it goes on into the fight check. With zero cost the check runs at once.
    /// </summary>
    void _ShowExployCost()
    {
		GuildMercenaryData mercenary = proxy.mercenaryInTeam;
		int cost  = mercenary.mercenaryData.exployCost;
		if (cost != 0)
		{
			Alert alert = Pool.GetUI<Alert>("GUI_Alert");
			string info = Basic.Managers.OTManager.Get("exploy_cost", cost.ToString(), mercenary.mercenaryData.playerName, mercenary.name);
			alert.SetAlertInfo(info,  _OnClickBtnFight, null);
			_children.Add(alert);
		}
		else
		{
			_OnClickBtnFight();
		}
	}

    /// <summary>
    /// Outside GuildTeamCopy the team must not be empty. A team smaller than min(5, living slots)
    /// gets a warning alert, with its own text for BastionLeader, and confirming it finishes
    /// anyway. Example: with 3 living slots the limit is min(5, 3) = 3, so a team of 2 is warned
    /// and a team of 3 finishes directly.
    /// </summary>
    void _OnClickBtnFight()
    {
        if (proxy.type != (int)FormationProxy.Type.GuildTeamCopy)
        {
            if (proxy.team.Count > 0)
            {
                int maxHeroNum = Mathf.Min(5, _GetMaxHeroNum());
                if (proxy.team.Count < maxHeroNum && proxy.type != (int)FormationProxy.Type.BastionLeader)
                {
                    Alert alert = Pool.GetUI<Alert>("GUI_Alert");
                    alert.SetAlertInfo(Basic.Managers.OTManager.Get("dota_no_five_hero"),  delegate()
                    {
                        _FinishFormation();
                    }, null);
                    _children.Add(alert);
                }
                else if (proxy.team.Count < maxHeroNum && proxy.type == (int)FormationProxy.Type.BastionLeader)
                {
                    Alert alert = Pool.GetUI<Alert>("GUI_Alert");
                    alert.SetAlertInfo(Basic.Managers.OTManager.Get("dota_defense_no_five_hero"),  delegate()
                    {
                        _FinishFormation();
                    }, null);
                    _children.Add(alert);
                }
                else
                {
                    _FinishFormation();
                }
            }
            else
            {
                Hint.Show(_selectHeroNotice);
            }
        }
        else
        {
            // Guild mode only requires at least one hero across all guild teams before saving.
            int heroNum = 0;
            foreach (var teamer in proxy.guildTeam)
            {
                heroNum += teamer.Value.Count;
            }
            if (heroNum == 0)
            {
                Hint.Show(_selectHeroNotice);
            }
            else
            {
                proxy.SaveAndQuit();
            }
        }
    }

    /// <summary>
    /// Button handler: teams that contain a mercenary go through the cost confirmation first.
    /// </summary>
    void _OnClickBtnFight(GameObject go)
    {
        Audio.PlayClickOk();
		if (proxy.hasMercenaryInTeam)
		{
			_ShowExployCost();
		}
		else
		{
			_OnClickBtnFight();
		}
    }

    /// <summary>
    /// Always saves and quits through the proxy first. Bastion, kPVP and Treasure types then remove
    /// the formation module; Normal, Gold and TeamCopy send STORE_BATTLE_PANEL_INFO; all other
    /// types do nothing more.
    /// </summary>
    void _FinishFormation()
    {
        proxy.SaveAndQuit();
        if (proxy.type == (int)FormationProxy.Type.BastionLeader 
        || proxy.type == (int)FormationProxy.Type.BastionChange
        || proxy.type == (int)FormationProxy.Type.ChangeBastionLeader
        || proxy.type == FormationType.kPVP
        || proxy.type == FormationType.Treasure)
        {
            Basic.Managers.ModuleManager.instance.RemoveAdditionalModule(typeof(FormationModule));
        }
        else if (proxy.type == (int)FormationProxy.Type.Normal || proxy.type == (int)FormationProxy.Type.Gold || proxy.type == (int)FormationProxy.Type.TeamCopy)
        {
            Facade.Instance.SendNotification("STORE_BATTLE_PANEL_INFO");
        }
    }

    /// <summary>
    /// Counts the slots in all three hero columns whose dead label is not enabled; this total caps
    /// the expected team size in the fight check.
    /// </summary>
    int _GetMaxHeroNum()
    {
        int a = firstPhalanx.items.FindAll(item => { return item.GetComponent<FormationItem>().txtDead.enabled == false; }).Count;
        int b = secondPhalanx.items.FindAll(item => { return item.GetComponent<FormationItem>().txtDead.enabled == false; }).Count;
        int c = thirdPhalanx.items.FindAll(item => { return item.GetComponent<FormationItem>().txtDead.enabled == false; }).Count;
        return a + b + c;
    }

    void _OnClickBtnClose(GameObject go)
    {
        Audio.PlayClip("Return");
        if (proxy.type == (int)FormationProxy.Type.TeamCopy)
        {
            // TeamCopy sends message 30303 with the current turn id and type 2 before quitting.
            Basic.Managers.ProtocolManager.Send((short)30303, new NetProtocol.LockTeamCopyUp(){turnId = BookManager.instance.currentTeamCopyTurnId, type = 2});
        }
        proxy.Quit();
    }

    /// <summary>
    /// Renders the player's own heroes. It runs at the end of _Init and again when the "all my
    /// heroes" tab is clicked.
    /// </summary>
    public void UpdateContent()
    {
		if (proxy.type == (int)FormationProxy.Type.StrengthenTeam && btnReset != null)
		{
			btnReset.gameObject.SetActive(true);
		}
		// Shows the hero columns and hides the mercenary ones, which are null-checked because a
		// layout may not provide them.
		if(proxy.type != (int)FormationProxy.Type.GuildTeamCopy)
		{
	        firstPhalanx.gameObject.SetActive(true);
	        secondPhalanx.gameObject.SetActive(true);
	        thirdPhalanx.gameObject.SetActive(true);
			if(firstMercenaryPhalanx != null)firstMercenaryPhalanx.gameObject.SetActive(false);
			if(secondMercenaryPhalanx != null)secondMercenaryPhalanx.gameObject.SetActive(false);
			if(thirdMercenaryPhalanx != null)thirdMercenaryPhalanx.gameObject.SetActive(false);
			isMercenaryPhalanx = false;
			
	        // The hero/mercenary tabs are visible only for Normal, Gold, Outlands, BastionChange
	        // and TeamCopy.
	        if (proxy.type != (int)FormationProxy.Type.Normal &&
			  proxy.type != (int)FormationProxy.Type.Gold &&
			  proxy.type != (int)FormationProxy.Type.Outlands &&
			  proxy.type != (int)FormationProxy.Type.BastionChange &&
			  proxy.type != (int)FormationProxy.Type.TeamCopy)
	        {
	            _btnAllMyHeroes.gameObject.SetActive(false);
	            _btnAllGuildMercenaries.gameObject.SetActive(false);
	        }
	        else
	        {
	            _btnAllMyHeroes.gameObject.SetActive(true);
	            _btnAllGuildMercenaries.gameObject.SetActive(true);
	            _layerManager.Outline(_imgBtnAllMyHeroes, 10, true);
	        }
	
	        // The current tab is disabled and the other one stays clickable; UpdateMercenaries
	        // swaps these two flags.
	        _btnAllMyHeroes.isEnabled = false;
	        _btnAllGuildMercenaries.isEnabled = true;
	        
		}
        // Team buttons and the save button are hidden by default and shown again below only for
        // the guild team modes.
        goTeamBtnParent.SetActive(false);
		btnGuildTeamSave.gameObject.SetActive(false);
        if (goTimeParent != null)
        {
            if (proxy.type != (int)FormationProxy.Type.GuildTeamCopy)
            {
                goTimeParent.SetActive(false);
            }
            else
            {
                goTimeParent.SetActive(true);
            }
        }
		
        // All three bastion types switch the fight button to the confirm look and make it tween
        // the confirm sprite.
        if (proxy.type == (int)FormationProxy.Type.BastionLeader)
        {
            imgConfirm.enabled = true;
            txtfight.enabled = true;
            imgFight.enabled = false;
            btnFight.tweenTarget = imgConfirm.gameObject;
            imgFight.gameObject.SetActive(false);
        }
		else if(proxy.type == (int)FormationProxy.Type.ChangeBastionLeader)
		{
			 imgConfirm.enabled = true;
            txtfight.enabled = true;
            imgFight.enabled = false;
            btnFight.tweenTarget = imgConfirm.gameObject;
            imgFight.gameObject.SetActive(false);
		}
        else if (proxy.type == (int)FormationProxy.Type.BastionChange)
        {
            imgConfirm.enabled = true;
            txtfight.enabled = true;
            imgFight.enabled = false;
            btnFight.tweenTarget = imgConfirm.gameObject;
            imgFight.gameObject.SetActive(false);
        }
        else
        {
            imgConfirm.enabled = false;
            txtfight.enabled = false;
            imgFight.gameObject.SetActive(true);
            imgFight.enabled = true;
            btnFight.tweenTarget = imgFight.gameObject;
            // guildTeam is indexed by the 1-based team id, so it must hold keys 1 to maxTeamCount.
            // For example, team 2 with 3 heroes shows the key formatted with "3" and "5".
            if (proxy.type == (int)FormationProxy.Type.GuildTeamCopy || proxy.type == (int)FormationProxy.Type.StrengthenTeam)
            {
				if (proxy.type == (int)FormationProxy.Type.StrengthenTeam)
	            {
					btnGuildTeamSave.gameObject.SetActive(true);
					imgFight.gameObject.SetActive(false);
	            }
				if (proxy.type == (int)FormationProxy.Type.GuildTeamCopy)
				{
	                _UpdateEnemyTeam(proxy.currentTeamNum);
				}
				goTeamBtnParent.SetActive(true);
				for (int i = 0; i < proxy.maxTeamCount; i++)
				{
					UIUtil.GetChildByName<UILabel>(phalanxBtn.items[i], "num").text = Basic.Managers.OTManager.Get("guild_team_num", proxy.guildTeam[i+1].Count.ToString(), TEAMER_MAX_COUNT.ToString());
				}
            }
            
        }
        txtPower.text = proxy.teamPower.ToString();
        // The expedition limit text is visible only in Outlands.
        txtExpeditionLimit.enabled = proxy.type == (int)FormationProxy.Type.Outlands ? true : false;

        _ShowHeroByFilterType(FormationProxy.FilterType.Front, firstPhalanx);
        _ShowHeroByFilterType(FormationProxy.FilterType.Middle, secondPhalanx);
        _ShowHeroByFilterType(FormationProxy.FilterType.Back, thirdPhalanx);

        // The scroll position resets only right after a tab click, not on every refresh.
        if (_isClickAllMyHeroes == true)
        {
            uiScrollView.ResetPosition();
            _isClickAllMyHeroes = false;
        }
    }
	/// <summary>
	/// Shows the name of the selected team. When an enemy team has that id, the enemy row is
	/// rebuilt with one photo per hero, and each hero's dead label is shown when its hp is 0; with
	/// no match the previous enemy row stays.
	/// </summary>
	private void _UpdateEnemyTeam(int teamNum)
	{
		txtTeamNum.text = Basic.Managers.OTManager.Get("guild_team_" + teamNum);
		NetProtocol.PlayerTeams enemyTeam = proxy.enemy.Find(item => { return item.teamId == teamNum; });
		if (enemyTeam != null)
		{
            int heroCount = enemyTeam.heros.Length;
			labelEnemyTeamPower.text = enemyTeam.power.ToString();
			enemyPhalanx.Reset(1, heroCount, heroCount);
            for (int i = 0; i < heroCount; i++)
			{
				Pool.GetComponent<HeroPhoto>(enemyPhalanx.items[i]).UpdateContent(enemyTeam.heros[i].level, (int)enemyTeam.heros[i].star, enemyTeam.heros[i].color, HeroManager.instance.GetAllHeroByPetid(enemyTeam.heros[i].cfg_id).icon, false, false, 0);
				UIUtil.GetChildByName<UILabel>(enemyPhalanx.items[i], "txtdead", true).gameObject.SetActive(enemyTeam.heros[i].hp == 0);
			}
		}
	}

    void _ShowHeroByFilterType(FormationProxy.FilterType filterType, AsynPhalanx phalanx)
    {
        List<HeroData> heroes = proxy.GetFilterHeroes(filterType);
        // Integer division truncates toward zero, so 5 heroes give 4 / 2 + 1 = 3 rows, and 0
        // heroes give -1 / 2 + 1 = 1 row.
        phalanx.Build<FormationItem, HeroData>((heroes.Count - 1) / MAX_HEROS_PER_ROW + 1, 2, heroes.ToArray());
    }

    /// <summary>
    /// Converts the panel's world corners into the scroll view's local space and returns the
    /// midpoint of corners 0 and 2, the opposite corners named in the notes below.
    /// </summary>
    public Vector3 GetScrollViewPanelCenter()
    {
        //border-rt-x-center = (border-rt-x + border-lb-x) * 0.5
        //border-rt-y-center = (border-rt-y + border-lb-y) * 0.5
        Vector3[] corners = _uiScrollViewPanel.worldCorners;
        for (int i = 0; i < 4; i++)
        {
            Vector3 v = corners[i];
            v = uiScrollView.gameObject.transform.InverseTransformPoint(v);
            corners[i] = v;
        }
        return Vector3.Lerp(corners[0], corners[2], 0.5f);
    }
    #region 黑市佣兵相关
	
	MutualDepthController _layerManager;
	
    UIButton _btnAllMyHeroes;
    UIButton _btnAllGuildMercenaries;

    UISprite _imgBtnAllMyHeroes;
    UISprite _imgBtnAllGuildMercenaries;
	/// <summary>
	/// True while the mercenary columns are shown instead of the hero columns; only this panel's
	/// two update methods set it.
	/// </summary>
	public bool isMercenaryPhalanx = false;
	/// <summary>
	/// Set by a tab click and cleared after the next matching refresh, so the scroll view resets
	/// only once per click.
	/// </summary>
	bool _isClickBtnGuildMercenary = false;
	bool _isClickAllMyHeroes = false;
	
	
    void _OnClickBtnAllMyHeroes(GameObject go)
    {
        _isClickAllMyHeroes = true;
        UpdateContent();
    }

    /// <summary>
    /// Only sends request 30201 with no body; the view changes when UpdateMercenaries runs, for
    /// example through the UPDATE_GUILD_MERCENARY listener.
    /// </summary>
    void _OnClickBtnAllGuildMercenaries(GameObject go)
    {
        _isClickBtnGuildMercenary = true;
        Basic.Managers.ProtocolManager.Send((short)30201, null);
    }

    /// <summary>
    /// Mirrors UpdateContent for the mercenary columns. Unlike UpdateContent, only BastionLeader
    /// gets the confirm button look here.
    /// </summary>
    public void UpdateMercenaries()
    {
        _layerManager.Outline(_imgBtnAllGuildMercenaries, 10, true);
        firstPhalanx.gameObject.SetActive(false);
        secondPhalanx.gameObject.SetActive(false);
        thirdPhalanx.gameObject.SetActive(false);
		
		firstMercenaryPhalanx.gameObject.SetActive(true);
        secondMercenaryPhalanx.gameObject.SetActive(true);
        thirdMercenaryPhalanx.gameObject.SetActive(true);
		isMercenaryPhalanx = true;

        _btnAllMyHeroes.isEnabled = true;
        _btnAllGuildMercenaries.isEnabled = false;
        goTeamBtnParent.SetActive(false);
        btnGuildTeamSave.gameObject.SetActive(false);
        if (goTimeParent != null)
        {
            if (proxy.type != (int)FormationProxy.Type.GuildTeamCopy)
            {
                goTimeParent.SetActive(false);
            }
            else
            {
                goTimeParent.SetActive(true);
            }
        }
        if (proxy.type == (int)FormationProxy.Type.BastionLeader)
        {
            imgConfirm.enabled = true;
            txtfight.enabled = true;
            imgFight.enabled = false;
            btnFight.tweenTarget = imgConfirm.gameObject;
            imgFight.gameObject.SetActive(false);
        }
        else
        {
            imgConfirm.enabled = false;
            txtfight.enabled = false;
            imgFight.gameObject.SetActive(true);
            imgFight.enabled = true;
            btnFight.tweenTarget = imgFight.gameObject;
            if (proxy.type == (int)FormationProxy.Type.GuildTeamCopy || proxy.type == (int)FormationProxy.Type.StrengthenTeam)
            {
                if (proxy.type == (int)FormationProxy.Type.StrengthenTeam)
                {
                    btnGuildTeamSave.gameObject.SetActive(true);
                    imgFight.gameObject.SetActive(false);
                }
                if (proxy.type == (int)FormationProxy.Type.GuildTeamCopy)
                {
                    _UpdateEnemyTeam(proxy.currentTeamNum);
                }
                goTeamBtnParent.SetActive(true);
                for (int i = 0; i < proxy.maxTeamCount; i++)
                {
                    UIUtil.GetChildByName<UILabel>(phalanxBtn.items[i], "num").text = Basic.Managers.OTManager.Get("guild_team_num", proxy.guildTeam[i + 1].Count.ToString(), TEAMER_MAX_COUNT.ToString());
                }
            }
        }
        txtPower.text = proxy.teamPower.ToString();
        txtExpeditionLimit.enabled = proxy.type == (int)FormationProxy.Type.Outlands ? true : false;

        // Each column's row count comes from the size of the whole mercenary list, not from its
        // filtered share. With 7 mercenaries, every column gets 6 / 2 + 1 = 4 rows.
        List<GuildMercenaryData> list = proxy.AdjustMercenaries();
        firstMercenaryPhalanx.Build<FormationItem, HeroData>((list.Count - 1) / MAX_HEROS_PER_ROW + 1, 2, proxy.GetFilterMercenaries(FormationProxy.FilterType.Front, list).ToArray());
        secondMercenaryPhalanx.Build<FormationItem, HeroData>((list.Count - 1) / MAX_HEROS_PER_ROW + 1, 2, proxy.GetFilterMercenaries(FormationProxy.FilterType.Middle, list).ToArray());
        thirdMercenaryPhalanx.Build<FormationItem, HeroData>((list.Count - 1) / MAX_HEROS_PER_ROW + 1, 2, proxy.GetFilterMercenaries(FormationProxy.FilterType.Back, list).ToArray());

        if (_isClickBtnGuildMercenary == true)
        {
            uiScrollView.ResetPosition();
            _isClickBtnGuildMercenary = false;
        }
    }
    #endregion
}
