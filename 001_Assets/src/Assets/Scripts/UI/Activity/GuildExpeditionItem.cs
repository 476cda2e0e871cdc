/*
 * One card in the guild expedition list, built from a Data entry that holds a chapter, the whole
 * chapter set and its index. Setting data redraws the card: boss name and icon, recommended
 * heroes, drop goods, and white or gray tinting. The tint depends on whether the chapter's openDay
 * list contains BookManager.instance.number. A red point appears when the card is open and
 * attempts remain. Clicking an open card requests level data and shows the detail panel. Clicking
 * a closed card shows ActivityNoticePanel in guild expedition mode.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using TextPool;
using Basic.Managers;
using Config;

public class GuildExpeditionItem : MonoBehaviour, IAsynPhalanxItem<GuildExpeditionItem.Data>
{
	private UILabel _txtHeroName;
	private UISprite _imgBossIcon;
	private UIButton _btnBG;
	private Phalanx _heroPhalanx;
	private Phalanx _goodPhalanx;
	private UISprite _redPoint;
	private ActivityData _down;
	public bool isOpen;
	
	/// <summary>
	/// Colors for the name, name background and boss frame, applied only when the chapter is open.
	/// </summary>
	public UnityEngine.Color32 nameCloer=new UnityEngine.Color32(255,217,141,255);
	public UnityEngine.Color32 nameBackgroundColor=new UnityEngine.Color32(55,94,149,255);
	public UnityEngine.Color32 bossFrame=new UnityEngine.Color32(255,203,77,255);

	public UILabel _name;
	public  UISprite _nameBackground;
	public  UISprite _bossFrame;
	
	private Data _data;
	public Data data {
		get {
			return _data;
		}
		set {
			_data = value;
			// Assigning data redraws the card at once. The name comes from data.chapter, while
			// everything else is read from data.chapters.chapters at data.index.
			_UpdateContent (_data.chapter.chapter.name, _data.chapters.chapters, _data.index);
		}
	}
	
	public ActivityProxy proxy {
		get { return PureMVC.Patterns.Facade.Instance.RetrieveProxy (ActivityProxy.NAME) as ActivityProxy; }
	}
	
	void Awake ()
	{
		_InitReference ();
	}

	/// <summary>
	/// Each reference is looked up only while unset, so values assigned in the inspector are kept
	/// and repeat calls cost little. _UpdateContent calls this again before it uses the references.
	/// </summary>
	private void _InitReference ()
	{
		if (_name ==null) 
		{
			_name=UIUtil.GetChildByName<UILabel> (gameObject, "txtNameLabel", true);
		}
		if (_nameBackground==null) 
		{
			_nameBackground=UIUtil.GetChildByName<UISprite> (gameObject, "_nameBackground", true);
		}
		if (_bossFrame==null) 
		{
			_bossFrame=UIUtil.GetChildByName<UISprite> (gameObject, "_bossFrame", true);
		}
		
		if (_redPoint == null) {
			_redPoint = UIUtil.GetChildByName<UISprite> (gameObject, "RedPoint", true);
		}
		if (_imgBossIcon == null) {
			_imgBossIcon = UIUtil.GetChildByName<UISprite> (gameObject, "imgBossIcon", true);
		}
		if (_txtHeroName == null) {
			_txtHeroName = UIUtil.GetChildByName<UILabel> (gameObject, "txtNameLabel", true);
		}
		if (_heroPhalanx == null) {
			_heroPhalanx = UIUtil.GetChildByName<Phalanx> (gameObject, "ItemHero", true);
		}
		if (_goodPhalanx == null) {
			_goodPhalanx = UIUtil.GetChildByName<Phalanx> (gameObject, "ItemGood", true);
		}
		if (_btnBG == null) {
			_btnBG = UIUtil.GetChildByName<UIButton> (gameObject, "btnBG", true);
		}
	}
	
	void Start ()
	{	
		Pool.GetComponent<UIEventListener> (_btnBG).onClick += _OnClickItem;	
	}
	
	void OnDestroy ()
	{
		Pool.GetComponent<UIEventListener> (_btnBG).onClick -= _OnClickItem;
	}
	
	private void _OnClickItem (GameObject go)
	{
		Audio.PlayClickOk ();
		// A chapter counts as open when any entry of its openDay list equals
		// BookManager.instance.number.
		if (_chapter [_index].chapter.openDay.Exists (item => (int)item == BookManager.instance.number)) {
			proxy.SendToGetActivityLevelData ((byte)(int)_chapter [_index].chapter.activityType);
			PureMVC.Patterns.Facade.Instance.SendNotification ("SHOW_GUILD_EXPEDITION_DETAIL_PANEL", _chapter [_index]);
		} else {
			// A closed chapter shows the notice panel with turns[0]'s description, the chapter's
			// dropGoods as rewards, and true to select the modular day-number text.
			Pool.GetUI<ActivityNoticePanel> ("GUI_ActivityNoticePanel").UpdateActivityNoticePanel (
				(_chapter [_index].chapter.turns [0] as ActivityTurn).desc, 
				_chapter [_index].chapter.openDay, 
				_chapter [_index].chapter.name,
				_chapter [_index].chapter.dropGoods,
				true);
		}
	}
	
	private List<BookChapter> _chapter;
	private int _index;

	private void _UpdateContent (string name, List <BookChapter> bookChapter, int index)
	{
		_InitReference ();
		_chapter = bookChapter;
		_index = index;
		if (!string.IsNullOrEmpty (name)) {
			_txtHeroName.text = name;
		} else {
			Debug.LogError ("预言之池表没有配Boss名字!");
		}
		
		if (_chapter [_index].chapter.referHeros.Count > 0) {
			// Rows are (count - 1) / maxColumns + 1. For example, 5 heroes with 3 columns give 4 /
			// 3 + 1 = 2 rows. Heroes without a template leave their slot unchanged.
			_heroPhalanx.Reset ((_chapter [index].chapter.referHeros.Count - 1) / _heroPhalanx.maxColumns + 1, _heroPhalanx.maxColumns
				, _chapter [index].chapter.referHeros.Count);
			for (int i = 0; i < _chapter [_index].chapter.referHeros.Count; i++) {
				HeroTplItem heroTplItem = HeroManager.instance.GetHeroTplItem (_chapter [index].chapter.referHeros [i]);
				if (heroTplItem != null) {
					Pool.GetComponent<HeroPhoto> (_heroPhalanx.items [i]).UpdateContent ((heroTplItem as HeroTplItem).icon.ToString ());
				}
			}
		}

		if (_chapter [_index].chapter.dropGoods.Count > 0) {
			// Drop goods always use a single row, whatever their count.
			_goodPhalanx.Reset (1, _goodPhalanx.maxColumns, _chapter [_index].chapter.dropGoods.Count);
			for (int i = 0; i < _chapter [_index].chapter.dropGoods.Count; i++) {
				UISprite icon = UIUtil.GetChildByName<UISprite> (_goodPhalanx.items [i], "imgIcon");
				icon.spriteName = ItemManager.instance.GetGoodsEntity (_chapter [_index].chapter.dropGoods [i]).icon;
			}
		}
		
		// Every child widget is first tinted white or gray. On an open card, the name, its
		// background and the boss frame are then recolored.
		if (_chapter [_index].chapter.openDay.Exists (item => (int)item == BookManager.instance.number)) {
			UIWidget[] uiWidget=GetComponentsInChildren<UIWidget>();
			for(int i= 0; i< uiWidget.Length;i++)
			{
				uiWidget[i].color=Color.white;
			}
			UIUtil.SetButtonColor (_btnBG,Color.white);
			_name.color=nameCloer;
			_nameBackground.color=nameBackgroundColor;
			_bossFrame.color=bossFrame;
			isOpen=true;
		} else {
			isOpen=false;
			UIWidget[] uiWidget=GetComponentsInChildren<UIWidget>();
			for(int i= 0; i< uiWidget.Length;i++)
			{
				uiWidget[i].color=Color.gray;
			}
			UIUtil.SetButtonColor(_btnBG,UIUtil.GrayColor);
		}
		_imgBossIcon.spriteName = _chapter [_index].chapter.tpl.bossIcon.ToString();
		// Only a non-null result replaces _down, so data from an earlier update stays in use.
		if (BookManager.instance.GetActivityData ((int)_chapter [_index].chapter.activityType) != null) {
			_down = BookManager.instance.GetActivityData ((int)_chapter [_index].chapter.activityType);
		}
		// With no activity data leftNum stays 0, so the red point is hidden.
		int leftNum = 0;
		if (_down != null) {
			leftNum = (_chapter [_index].chapter.turns [0] as ActivityTurn).maxTimes - _down.fightcount;
		}
		if (_chapter [_index].chapter.openDay.Exists (item => (int)item == BookManager.instance.number)) {
			_redPoint.gameObject.SetActive (leftNum > 0);
		} else {
			_redPoint.gameObject.SetActive (false);
		}
	}
	
	/// <summary>
	/// Recomputes the red point from isOpen set by the last content update. The point shows for any
	/// nonzero leftNum, unlike the leftNum &gt; 0 test in _UpdateContent.
	/// </summary>
	private void SetRedPoint ()
	{
		if (BookManager.instance.GetActivityData ((int)_chapter [_index].chapter.activityType) != null) {
			_down = BookManager.instance.GetActivityData ((int)_chapter [_index].chapter.activityType);
		}
		int leftNum = 0;
		if (_down != null) {
			leftNum = (_chapter [_index].chapter.turns [0] as ActivityTurn).maxTimes - _down.fightcount;
		}
		if (leftNum != 0 && isOpen) {
			_redPoint.gameObject.SetActive (true);
		} else {
			_redPoint.gameObject.SetActive (false);
		}
	}
	
	/// <summary>
	/// Per-card input built by GuildExpeditionPanel: the chapter, the full chapter set and its
	/// position in that set.
	/// </summary>
	public class Data
	{
		public BookChapter chapter;

		public BookChapters chapters;
		
		public int index;
	}
}
