/*
 * Drives the hero screens by opening, refreshing and closing a set of pooled UI panels in response
 * to PureMVC notifications. Each panel is held in a field that is null while it is closed. Show
 * cases create a panel from the pool only when its field is null, and hide cases recycle or close
 * it and clear the field. Hero and backpack events from the managers become update notifications
 * sent back to this same mediator. The static currentHeroTplID carries the selected hero between
 * cases, and the main detail panel's position tween slides it aside while a secondary panel is
 * open and slides it back when that panel closes.
 */
using System.Collections.Generic;
using UnityEngine;
using Basic.Managers;
using Basic;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class HeroMediator : Mediator {

    public static string       NAME = "HeroMediator";
    private HeroPanel _panel;
	private HeroDetailedInfoPanel _heroDetailedInfoPanel;
	private HeroAltasPanel _heroAltasPanel;
	private OneHeroDetailedInfoPanel _oneHeroDetaildedInfoPanel;
	private SkillItemPanel _skillItemPanel;
	private GetSoulStonePanel _getSoulStonePanel;
    private ExperiencePanel _expriencePanel;
	private ExchangeSkillPanel _exchangeSkillPanel;
    private SkinChangePanel _skinChangePanel;
	/// <summary>
	/// Selected hero id shared by the cases. It is written by the detail, soul-stone and skin
	/// notifications, and read by the backpack and hero update handlers and by the atlas, skill,
	/// one-hero and skin panels.
	/// </summary>
	public static int currentHeroTplID = 0;
	private static Dictionary<string,int> apl;

    public HeroMediator():base(NAME) {

    }

    /// <summary>
    /// Pairs with OnRemove, which removes the same two listeners with the same targets and
    /// callbacks.
    /// </summary>
    public override void OnRegister() {
        EventManager.instance.AddEventListener(HeroManager.instance, "UPDATE_HERO", _OnHeroUpdate, false, false);
        EventManager.AddListener<System.Action>(ItemManager.instance, "UPDATE_BACKPACK", _OnUpdateBackpack, false, false);
    }
	
    /// <summary>
    /// Recycles the main hero panel and drops several panel references, so a later show case
    /// creates those panels again.
    /// </summary>
    public override void OnRemove() {
        EventManager.instance.RemoveEventListener(HeroManager.instance, "UPDATE_HERO", _OnHeroUpdate);
        EventManager.RemoveListener<System.Action>(ItemManager.instance, "UPDATE_BACKPACK", _OnUpdateBackpack);
		if(_panel != null)
        {
            Pool.Recycle(_panel.gameObject);
        }
        _panel = null;
		_heroDetailedInfoPanel = null;
		_heroAltasPanel = null;
		_oneHeroDetaildedInfoPanel = null;
		_skillItemPanel = null;
		_getSoulStonePanel = null;
        _skinChangePanel = null;
    }

    /// <summary>
    /// A backpack change refreshes the detail panel for the selected hero and the main hero list.
    /// Both cases do nothing while their panel is closed.
    /// </summary>
    private void _OnUpdateBackpack() {
        SendNotification(HeroNotes.UPDATE_ALLHERO_DETAIL_PANEL, currentHeroTplID);
        SendNotification(HeroNotes.UPDATE_HERO_CONTENT);
    }

    /// <summary>
    /// A hero change fans out to the detail, one-hero and skin panels, each keyed to
    /// currentHeroTplID. The args are not read.
    /// </summary>
    private void _OnHeroUpdate(params object[] args) {
        SendNotification(HeroNotes.UPDATE_ALLHERO_DETAIL_PANEL, currentHeroTplID);
		SendNotification(HeroNotes.UPDATE_ONE_HERO_DETAIL_PANEL, currentHeroTplID);
		SendNotification(HeroNotes.UPDATE_SKIN_CHANGE_PANEL, currentHeroTplID);
    }
    
    /// <summary>
    /// Every name that a case below handles must appear here, or PureMVC never delivers it to
    /// HandleNotification.
    /// </summary>
    public override IList<string> ListNotificationInterests() {
        List<string> notes = new List<string>();
        notes.Add(HeroNotes.SHOW_HERO_PANEL);
        notes.Add(HeroNotes.HIDE_HERO_PANEL);
        notes.Add(HeroNotes.UPDATE_HERO_CONTENT);
		notes.Add(HeroNotes.SHOW_ALLHERO_DETAIL_PANEL);
        notes.Add(HeroNotes.HIDE_ALLHERO_DETAIL_PANEL);
		notes.Add(HeroNotes.UPDATE_ALLHERO_DETAIL_PANEL);
		notes.Add(HeroNotes.SHOW_HERO_ALTAS_PANEL);
        notes.Add(HeroNotes.HIDE_HERO_ALTAS_PANEL);
		notes.Add(HeroNotes.SHOW_HERO_SKILL_PANEL);
		notes.Add(HeroNotes.HIDE_HERO_SKILL_PANEL);
        notes.Add(HeroNotes.SHOW_HERO_UPEXPERIENCE_PANEL);
        notes.Add(HeroNotes.HIDE_HERO_UPEXPERIENCE_PANEL);
		notes.Add(HeroNotes.SHOW_ONE_HERO_DETAIL_PANEL);
		notes.Add(HeroNotes.HIDE_ONE_HERO_DETAIL_PANEL);
		notes.Add(HeroNotes.UPDATE_ONE_HERO_DETAIL_PANEL);
		notes.Add(HeroNotes.UPDATE_HERO_SKIN);
		notes.Add(HeroNotes.SHOW_HERO_SOULSTONE_SOURCE);
		notes.Add(HeroNotes.HIDE_HERO_SOULSTONE_SOURCE);
		notes.Add(HeroNotes.UPDATE_SKILL_CONTENT);
		notes.Add(HeroNotes.MOVE_SKILL_CONTENT);
		notes.Add(HeroNotes.UPDATE_COIN_EXCHANGE);
        notes.Add("EXTERNAL_EXIT_DOTA");
		notes.Add(HeroNotes.UPDATE_HERO_ALTAS_PANEL);
		notes.Add(HeroNotes.SHOW_BUY_SKILL_PANEL);
		notes.Add(HeroNotes.HIDE_BUY_SKILL_PANEL);
        notes.Add(HeroNotes.SHOW_SKIN_CHANGE_PANEL);
        notes.Add(HeroNotes.HIDE_SKIN_CHANGE_PANEL);
        notes.Add(HeroNotes.UPDATE_SKIN_CHANGE_PANEL);
        notes.Add(HeroNotes.RESET_SKIN_PANEL);
        notes.Add(HeroNotes.RESET_CHANGE_SKIN_BTN);

        return notes;
    }
    
    public override void HandleNotification(INotification notification) {
        // Runs before the switch for every notification, so the proxy's UploadPushSkills is called
        // on each show, hide and update alike.
        HeroProxy heroProxy = Facade.RetrieveProxy(HeroProxy.NAME) as HeroProxy;
        heroProxy.UploadPushSkills();
        switch(notification.Name) {
            case HeroNotes.SHOW_HERO_PANEL:
                // A second show while the panel is open does nothing, so the panel is never taken
                // from the pool twice.
                if(_panel == null) {
                    GameObject panelObject = Pool.GetUI("GUI_HeroPanel");
                    _panel = panelObject.GetComponent<HeroPanel>();
                }
                break;
            case HeroNotes.HIDE_HERO_PANEL:
                if(_panel != null)
                {

                    // The tutorial mask child is recycled to the pool on its own before the panel.
                    // Task tracking is then told that the hero panel closed.
                    UISprite toturial_imgMask = UIUtil.GetChildByName<UISprite>(_panel.gameObject, "toturial_imgMask", true);
                    if (toturial_imgMask != null)
                    {
                        Pool.Recycle(toturial_imgMask.gameObject);
                    }
                    Pool.Recycle(_panel.gameObject);
                    _panel = null;
                    SendNotification("TASK_HIDE_TARGET_PANEL",GotoCmd.Type.Hero);
                }
                break;
            case HeroNotes.UPDATE_HERO_CONTENT:
                if(_panel != null) {
                    _panel.UpdateContent();
                    _panel.uiScrollView.ResetPosition();
                }

            break;
            case HeroNotes.SHOW_ALLHERO_DETAIL_PANEL:
				// The body is object[] { int tplID, bool isSkill }, read only when the panel is
				// first created. For example, { 1005, true } sets tplID 1005, makes it current
				// and, after the refresh, opens skill upgrade through OnSkillUpClick. If the panel
				// is already open, the body is ignored and the panel refreshes with its existing
				// tplID and isSkill.
				object[] ob=notification.Body as object[];
                if (_heroDetailedInfoPanel == null)
                {
					GameObject panelObject = Pool.GetUI("GUI_HeroDetailedInfoPanel");

					_heroDetailedInfoPanel = panelObject.GetComponent<HeroDetailedInfoPanel>();
					_heroDetailedInfoPanel.isSkill=(bool)ob[1];
					_heroDetailedInfoPanel.tplID=(int)ob[0];
					currentHeroTplID=(int)ob[0];
                }
				_heroDetailedInfoPanel.UpdateHeroDetailedInfo();
				if(_heroDetailedInfoPanel.isSkill){
					_heroDetailedInfoPanel.heroDetailedInfoItem.OnSkillUpClick();
				}
            break;
            case HeroNotes.UPDATE_ALLHERO_DETAIL_PANEL:
                if(_heroDetailedInfoPanel != null)
                {
                   
					// The body here is a plain int tplID. It also becomes currentHeroTplID, so
					// later updates follow the hero being shown.
					_heroDetailedInfoPanel.tplID= (int)notification.Body;
					currentHeroTplID=(int)notification.Body;
					_heroDetailedInfoPanel.UpdateHeroDetailedInfo();
                }
            break;
           case HeroNotes.HIDE_ALLHERO_DETAIL_PANEL:
                
                if(_heroDetailedInfoPanel != null)
                {
                    // Snaps the panel back to its tween's start position before closing, which
                    // undoes any slide made for a secondary panel.
                    _heroDetailedInfoPanel.transform.localPosition = _heroDetailedInfoPanel.GetComponentInChildren<TweenPosition>().from;
                    _heroDetailedInfoPanel.ToClosePanel();
					_heroDetailedInfoPanel = null;
                }
            break;
            case HeroNotes.SHOW_HERO_ALTAS_PANEL:
			// Requires the detail panel to be open. Its tween is played forward to move it aside
			// only when the atlas is first created, while the atlas is refreshed for
			// currentHeroTplID on every show.
			if(_heroAltasPanel == null){
				GameObject panelObject = Pool.GetUI("GUI_HeroAltas");
				_heroAltasPanel = panelObject.GetComponent<HeroAltasPanel>();
				
				_heroDetailedInfoPanel.GetComponentInChildren<TweenPosition>().PlayForward();

            }
			_heroAltasPanel.UpdataHeroAltas(currentHeroTplID);
            break;
           case HeroNotes.HIDE_HERO_ALTAS_PANEL:
			if(_heroAltasPanel != null){
				// The detail panel slides back only when the one-hero panel is not also holding it
				// aside.
				if(_oneHeroDetaildedInfoPanel==null&& _heroDetailedInfoPanel!=null){
					_heroDetailedInfoPanel.GetComponentInChildren<TweenPosition>().PlayReverse();
                }
				Pool.Recycle(_heroAltasPanel.gameObject);
				_heroAltasPanel=null;
			}
            break;
		case HeroNotes.UPDATE_HERO_ALTAS_PANEL:
			if( _heroAltasPanel!=null){
				_heroAltasPanel.UpdataHeroAltas((int)notification.Body );
            }
			
			break;
		case HeroNotes.SHOW_HERO_SKILL_PANEL:
			// The body is the int tplID to show, used only on first open. MOVE_SKILL_CONTENT
			// switches the hero of a skill panel that is already open.
			if(_skillItemPanel == null)
			{
				GameObject panelObject = Pool.GetUI("GUI_SkillPanel");
				_heroDetailedInfoPanel.GetComponentInChildren<TweenPosition>().PlayForward();
				_skillItemPanel = panelObject.GetComponent<SkillItemPanel>();
				_skillItemPanel.Updatetent((int)notification.Body);
			}
			break;
		case HeroNotes.HIDE_HERO_SKILL_PANEL:
			if(_skillItemPanel!= null)
			{
				if(_oneHeroDetaildedInfoPanel==null&& _heroDetailedInfoPanel!=null){
					_heroDetailedInfoPanel.GetComponentInChildren<TweenPosition>().PlayReverse();
                }
				Pool.Recycle(_skillItemPanel.gameObject);
				_skillItemPanel = null;
			}
			break;
		case HeroNotes.UPDATE_SKILL_CONTENT:
		
			// Refreshes both skill-related panels for currentHeroTplID. MOVE_SKILL_CONTENT instead
			// takes the id from the body and touches only the skill panel.
			if(_skillItemPanel != null)
			{
				_skillItemPanel.Updatetent(currentHeroTplID);
			}
			if(_heroAltasPanel != null)
			{

				_heroAltasPanel.UpdataHeroAltas(currentHeroTplID);
			}
			break;
		case HeroNotes.MOVE_SKILL_CONTENT:
			if(_skillItemPanel != null)
			{
                    _skillItemPanel.Updatetent((int)notification.Body);
                }
			break;
            case HeroNotes.SHOW_HERO_UPEXPERIENCE_PANEL:
                // The body is the int passed to UpdateExprience and is used only when the panel is
                // first opened.
                if(_expriencePanel == null) {
                    GameObject panelObject = Pool.GetUI("GUI_ExperiencePanel");
                    _expriencePanel = panelObject.GetComponent<ExperiencePanel>();
                    _expriencePanel.UpdateExprience((int)notification.Body);
                }
                break;
            case HeroNotes.HIDE_HERO_UPEXPERIENCE_PANEL:
                if(_expriencePanel != null) {
                    _expriencePanel.ToClosePanel();
                    _expriencePanel = null;
                }
                break;
		case HeroNotes.SHOW_ONE_HERO_DETAIL_PANEL:
			if(_oneHeroDetaildedInfoPanel == null)
			{
					// Requires the detail panel to be open. The hero is looked up from
					// currentHeroTplID rather than from the body, on every show.
					_oneHeroDetaildedInfoPanel = Pool.GetUI<OneHeroDetailedInfoPanel>("GUI_OneHeroDetailPanel");
				_heroDetailedInfoPanel.GetComponentInChildren<TweenPosition>().PlayForward();
            }
				_oneHeroDetaildedInfoPanel.UpdateOneHeroDetailedInfo(HeroManager.instance.GetHeroByPetid(currentHeroTplID));
			break;
		case HeroNotes.UPDATE_ONE_HERO_DETAIL_PANEL:
			if(_oneHeroDetaildedInfoPanel != null)
			{
				// The body int is the id looked up here, but currentHeroTplID is left unchanged.
				_oneHeroDetaildedInfoPanel.UpdateOneHeroDetailedInfo(HeroManager.instance.GetHeroByPetid((int)notification.Body));
			}
			break;
		case HeroNotes.HIDE_ONE_HERO_DETAIL_PANEL:
			if(_oneHeroDetaildedInfoPanel != null)
			{

				// The detail panel slides back only if the skill panel is not still open. Unlike
				// the atlas hide, this does not check the atlas panel.
				if(_skillItemPanel==null&& _heroDetailedInfoPanel!=null){
					_heroDetailedInfoPanel.GetComponentInChildren<TweenPosition>().PlayReverse();
                }
				Pool.Recycle(_oneHeroDetaildedInfoPanel.gameObject);
				_oneHeroDetaildedInfoPanel=null;
            }
			break;
		case HeroNotes.SHOW_HERO_SOULSTONE_SOURCE:

			if(_getSoulStonePanel == null)
			{
				// The body is object[] { int tplID, bool }. On first open the id becomes current
				// and the flag goes to UpdateSoulStonePanel. A show while the panel is open
				// ignores the body.
				currentHeroTplID=(int)((object[])notification.Body)[0];
					GameObject panelObject = Pool.GetUI("GUI_GetSoulStone");
					_getSoulStonePanel = panelObject.GetComponent<GetSoulStonePanel>();
					_getSoulStonePanel.UpdateSoulStonePanel((bool)((object[])notification.Body)[1]);

            }
			break;
		case HeroNotes.HIDE_HERO_SOULSTONE_SOURCE:
			if(_getSoulStonePanel != null)
			{
				_getSoulStonePanel.ToClosePanel();
				_getSoulStonePanel=null;
            }
			break;
		case HeroNotes.UPDATE_COIN_EXCHANGE:
			if(_skillItemPanel != null){
				_skillItemPanel.UpdatePoint();
			}
			break;
		case HeroNotes.SHOW_BUY_SKILL_PANEL:
			if(_exchangeSkillPanel == null)
			{
				GameObject panelObject = Pool.GetUI("GUI_ExchangeSkillPanel");
				_exchangeSkillPanel = panelObject.GetComponent<ExchangeSkillPanel>();
			}
			break;
		case HeroNotes.HIDE_BUY_SKILL_PANEL:
			if(_exchangeSkillPanel != null)
			{
				Pool.Recycle(_exchangeSkillPanel.gameObject);
				_exchangeSkillPanel=null;
            }
			break;
		case "EXTERNAL_EXIT_DOTA":
                // The body is object[] with a MutualDotaData first. The camera returns to Normal
                // for every type except GuildDota.
                object[] param = notification.Body as object[];
                MutualDotaData data = param[0] as MutualDotaData;
                if(data.type != DotaType.GuildDota)
                {
                    CameraControl.instance.Change(CameraData.Type.Normal);
                }
			break;
        case HeroNotes.SHOW_SKIN_CHANGE_PANEL:
            if (_skinChangePanel == null)
            {
                GameObject panelObject = Pool.GetUI("GUI_SkinChangePanel");
                _skinChangePanel = panelObject.GetComponent<SkinChangePanel>();
                // Requires the detail panel to be open. It is slid aside only on first open, while
                // the skin panel is refreshed for currentHeroTplID on every show.
                _heroDetailedInfoPanel.GetComponentInChildren<TweenPosition>().PlayForward();
            }
            _skinChangePanel.UpdateSkinPanelByID(currentHeroTplID);
            break;
        case HeroNotes.HIDE_SKIN_CHANGE_PANEL:
            if (_skinChangePanel != null)
            {
                // Unlike the atlas and skill hides, this slides the detail panel back without
                // checking whether the one-hero panel is open.
                if (_heroDetailedInfoPanel != null)
                {
                    _heroDetailedInfoPanel.GetComponentInChildren<TweenPosition>().PlayReverse();
                }
                Pool.Recycle(_skinChangePanel.gameObject);
                _skinChangePanel = null;
            }
            break;
        case HeroNotes.UPDATE_SKIN_CHANGE_PANEL:
            if (_skinChangePanel != null)
            {
                // A null body keeps the current hero. An int body switches currentHeroTplID first,
                // so a body of 1005 makes the panel show hero 1005.
                if (notification.Body != null) {
                    currentHeroTplID = (int)notification.Body;
                }
                _skinChangePanel.UpdateSkinPanelByID(currentHeroTplID);
            }
            break;
        case HeroNotes.UPDATE_HERO_SKIN:
            if (_heroDetailedInfoPanel != null){
                // The body is turned into text with ToString before being passed on.
                _heroDetailedInfoPanel.UpdateHeroSkin(notification.Body.ToString());
            }
            break;
        case HeroNotes.RESET_SKIN_PANEL:
            if (_skinChangePanel != null)
            {
                // As with UPDATE_SKIN_CHANGE_PANEL, a non-null int body changes currentHeroTplID,
                // even though ResetHeroSkin itself takes no id.
                if (notification.Body != null)
                {
                    currentHeroTplID = (int)notification.Body;
                }
                _skinChangePanel.ResetHeroSkin();
            }
            break;
        case HeroNotes.RESET_CHANGE_SKIN_BTN:
            if (_heroDetailedInfoPanel != null)
            {
                // Marks the detail item as ready to change skin again and restores the button's
                // sprite by name.
                _heroDetailedInfoPanel.heroDetailedInfoItem._isChangeSkin = true;
                _heroDetailedInfoPanel.heroDetailedInfoItem.ChangeSkinBtnSprite.spriteName = "an_pifu_1";
            }
            break;
            default:
            break;
        }
    }
}
