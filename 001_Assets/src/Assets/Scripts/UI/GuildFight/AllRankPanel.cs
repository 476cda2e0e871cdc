/*
 * Runs a popup that switches between five ranking tabs and can restore effects on the guild fight
 * panel that opened it. _Init first looks up the five tab buttons, the close button and the five
 * content containers by name, then attaches click handlers. Each tab handler hides the other four
 * containers, shows its own, disables its own button and asks the container component to refresh
 * its content. Setting parent turns off that panel's buff effects, and closing turns them back on.
 * The public Go methods let other code open a given tab without a click.
 */
using UnityEngine;
using System.Collections.Generic;
using Basic.Managers;
using NetProtocol;
using StoryManager;

public class AllRankPanel : Panel
{
    /// <summary>
    /// Badge sprite names for ranks 1 to 3, which the row item classes also read to decorate the
    /// top three rows.
    /// </summary>
    public const string FIRSTSP = "pt_di1";
    public const string SECONDSP = "pt_di2";
    public const string THIRDSP = "pt_di3";

    /// <summary>
    /// Row background sprite names by rank; all four hold the same name, so every row gets the same
    /// background whatever its rank.
    /// </summary>
    public const string FIRST_BG = "bk_cz_diban";
    public const string SECOND_BG = "bk_cz_diban";
    public const string THIRD_BG = "bk_cz_diban";
    public const string FOURTH_BG = "bk_cz_diban";

    public const string LEFT_DEFAULT_BG = "gh05";
    public const string CLICKED_BG = "gh12";
    UIButton _btn5ActiveRank;
    UIButton _btn4GuildRank;
    UIButton _btn3PersionalRank;
    UIButton _btn2GuildMonthScoreRank;
    UIButton _btn1PVPRank;
    UIButton _btnClose;

    Transform _con1PVP;
    Transform _con2MonthScore;
    Transform _con3PersonalRank;
    Transform _con4GuildRank;
    Transform _con5ActiveRank;


	GuildFightPanel _parent;

	/// <summary>
	/// Tab buttons in a fixed order: PVP, month score, personal, guild, active. _OnClickLeft walks
	/// this list to decide which button is disabled.
	/// </summary>
	List<UIButton> leftBtns;
	
	/// <summary>
	/// Assigning has a side effect: the parent's buff effects are switched off at once. They are
	/// switched back on by the close handler only when a parent was assigned.
	/// </summary>
	public GuildFightPanel parent {
		set {
			_parent = value;
			_parent.DeActivateBuffEffects();
		} 
		get {
			return _parent;
		}
	} 


	/// <summary>
	/// Flags the panel as a masked popup before it starts, for the base Panel to act on.
	/// </summary>
	protected override void _PreStart()
	{
		this.isPopup = true;
		this.hasMask = true;
	}

    /// <summary>
    /// References must be found first, because _InitListener reads the button fields it fills.
    /// </summary>
    protected override void _Init()
	{
		_InitReference();
		_InitListener();
	}

	public void UpdateRankPanel(){
	}
	
	void _InitReference()
	{
        // Passing true includes inactive children, so containers hidden at this point are still
        // found.
        UIButton[] buttons = GetComponentsInChildren<UIButton>(true);

        _btn5ActiveRank = UIUtil.GetComponentByName<UIButton>(buttons, "btn5ActiveRank");
        _btn4GuildRank = UIUtil.GetComponentByName<UIButton>(buttons, "btn4GuildRank");
        _btn3PersionalRank = UIUtil.GetComponentByName<UIButton>(buttons, "btn3PersionalRank");
        _btn2GuildMonthScoreRank = UIUtil.GetComponentByName<UIButton>(buttons, "btn2GuildMonthScoreRank");
        _btn1PVPRank = UIUtil.GetComponentByName<UIButton>(buttons, "btn1PVPRank");
        _btnClose = UIUtil.GetComponentByName<UIButton>(buttons, "btnClose");

        Transform[] transforms = GetComponentsInChildren<Transform>(true);
        _con1PVP = UIUtil.GetComponentByName<Transform>(transforms, "con1PVP");
        _con2MonthScore = UIUtil.GetComponentByName<Transform>(transforms, "con2MonthScore");
        _con3PersonalRank = UIUtil.GetComponentByName<Transform>(transforms, "con3PersonalRank");
        _con4GuildRank = UIUtil.GetComponentByName<Transform>(transforms, "con4GuildRank");
        _con5ActiveRank = UIUtil.GetComponentByName<Transform>(transforms, "con5ActiveRank");

		// A repeat call replaces the list rather than appending to it, so each button appears in
		// it once.
		if (leftBtns != null) {leftBtns.Clear();}
		leftBtns = new List<UIButton>();
		leftBtns.Add(_btn1PVPRank);
		leftBtns.Add(_btn2GuildMonthScoreRank);
		leftBtns.Add(_btn3PersionalRank);
		leftBtns.Add(_btn4GuildRank);
		leftBtns.Add (_btn5ActiveRank);

	}

	void _InitListener()
	{
        // Handlers are added here and removed with matching -= in _Dispose; running _Init twice
        // without _Dispose would make each click fire its handler twice.
        Pool.GetComponent<UIEventListener>(_btn5ActiveRank).onClick += _OnClickBtn5ActiveRank;
        Pool.GetComponent<UIEventListener>(_btn4GuildRank).onClick += _OnClickBtn4GuildRank;
        Pool.GetComponent<UIEventListener>(_btn3PersionalRank).onClick += _OnClickBtn3PersionalRank;
        Pool.GetComponent<UIEventListener>(_btn2GuildMonthScoreRank).onClick += _OnClickBtn2GuildMonthScoreRank;
        Pool.GetComponent<UIEventListener>(_btn1PVPRank).onClick += _OnClickBtn1PVPRank;
        Pool.GetComponent<UIEventListener>(_btnClose).onClick += _OnClickBtnClose;

	}

    /// <summary>
    /// Same three steps in every tab handler: only its own container is made active, its button is
    /// disabled, then the container's UpdateContent runs after the object is active.
    /// </summary>
    void _OnClickBtn5ActiveRank(GameObject go)
    {
        _con1PVP.transform.gameObject.SetActive(false);
        _con2MonthScore.transform.gameObject.SetActive(false);
        _con3PersonalRank.transform.gameObject.SetActive(false);
        _con4GuildRank.transform.gameObject.SetActive(false);
        _con5ActiveRank.transform.gameObject.SetActive(true);
        _OnClickLeft(_btn5ActiveRank);
        Pool.GetComponent<AllRankContainer5ActivityRank>(_con5ActiveRank).UpdateContent();
    }
    void _OnClickBtn4GuildRank(GameObject go)
    {
        _con1PVP.transform.gameObject.SetActive(false);
        _con2MonthScore.transform.gameObject.SetActive(false);
        _con3PersonalRank.transform.gameObject.SetActive(false);
        _con4GuildRank.transform.gameObject.SetActive(true);
        _con5ActiveRank.transform.gameObject.SetActive(false);
        _OnClickLeft(_btn4GuildRank);
        Pool.GetComponent<AllRankContainer4GuildRank>(_con4GuildRank).UpdateContent();
    }

    void _OnClickBtn3PersionalRank(GameObject go)
    {
        _con1PVP.transform.gameObject.SetActive(false);
        _con2MonthScore.transform.gameObject.SetActive(false);
        _con3PersonalRank.transform.gameObject.SetActive(true);
        _con4GuildRank.transform.gameObject.SetActive(false);
        _con5ActiveRank.transform.gameObject.SetActive(false);
        _OnClickLeft(_btn3PersionalRank);
        Pool.GetComponent<AllRankContainer3PersionalRank>(_con3PersonalRank).UpdateContent();
    }

    void _OnClickBtn2GuildMonthScoreRank(GameObject go)
    {
        _con1PVP.transform.gameObject.SetActive(false);
        _con2MonthScore.transform.gameObject.SetActive(true);
        _con3PersonalRank.transform.gameObject.SetActive(false);
        _con4GuildRank.transform.gameObject.SetActive(false);
        _con5ActiveRank.transform.gameObject.SetActive(false);
        _OnClickLeft(_btn2GuildMonthScoreRank);
        Pool.GetComponent<AllRankContainer2MonthScore>(_con2MonthScore).UpdateContent();
    }

    void _OnClickBtn1PVPRank(GameObject go)
    {
        _con1PVP.transform.gameObject.SetActive(true);
        _con2MonthScore.transform.gameObject.SetActive(false);
        _con3PersonalRank.transform.gameObject.SetActive(false);
        _con4GuildRank.transform.gameObject.SetActive(false);
        _con5ActiveRank.transform.gameObject.SetActive(false);
        _OnClickLeft(_btn1PVPRank);
        Pool.GetComponent<AllRankContainer1PVP>(_con1PVP).UpdateContent();
        
    }

    /// <summary>
    /// Closes the panel first, then restores the parent's buff effects only if a parent was set.
    /// </summary>
    void _OnClickBtnClose(GameObject go)
    {
        this.ToClosePanel();

		if(null != parent)
		{
			parent.ActivateBuffEffects();
		}
    }

    /// <summary>
    /// Detaches exactly the six handlers attached in _InitListener.
    /// </summary>
    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(_btn5ActiveRank).onClick -= _OnClickBtn5ActiveRank;
        Pool.GetComponent<UIEventListener>(_btn4GuildRank).onClick -= _OnClickBtn4GuildRank;
        Pool.GetComponent<UIEventListener>(_btn3PersionalRank).onClick -= _OnClickBtn3PersionalRank;
        Pool.GetComponent<UIEventListener>(_btn2GuildMonthScoreRank).onClick -= _OnClickBtn2GuildMonthScoreRank;
        Pool.GetComponent<UIEventListener>(_btn1PVPRank).onClick -= _OnClickBtn1PVPRank;
        Pool.GetComponent<UIEventListener>(_btnClose).onClick -= _OnClickBtnClose;

	}

	/// <summary>
	/// The tab handlers ignore their GameObject argument, so null is passed when a tab is opened
	/// from code.
	/// </summary>
	public void goGuildRank() {
		_OnClickBtn4GuildRank(null);
	}

	public void GoPvpRank() {
		_OnClickBtn1PVPRank(null);
	}

	internal void GoPersonalRobbedResourcesRank()
	{
		_OnClickBtn3PersionalRank (null);
	}

	/// <summary>
	/// Leaves exactly the target button disabled and all others enabled. For example, after
	/// GoPvpRank the PVP button is disabled and the other four can be clicked.
	/// </summary>
	void _OnClickLeft(UIButton target) {
		foreach(UIButton btn in leftBtns) {
			if(btn == target) {
				btn.isEnabled = false;
			}else {
				btn.isEnabled = true;
			}
		}

	}
}
