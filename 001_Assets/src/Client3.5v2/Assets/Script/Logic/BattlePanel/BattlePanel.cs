/*
 * Drives a chapter-selection battle panel. It builds a horizontally scrolling row of chapter items
 * for one difficulty type (normal, elite or team copy) and keeps the title, border, tab sprites,
 * arrow or finger hint and prev/next buttons in step with whichever item is centered. It can also
 * switch to a team-copy level detail view. Navigation enters through GetCurrentChapter (latest
 * chapter of a type) or GotoChapter (chapter holding a given turn); both can first push the
 * outgoing state onto _battlePanelInfos, and Revert pops that history to rebuild the panel.
 * _chapterIndex, _bookChapter and _dotaType are shared state: _BuildChapterLayout sets the index,
 * and _OnScrollViewCentered re-reads the centered item to refresh the chapter and page state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Config;
using NetProtocol;
using Basic.Managers;
using cb;
using PureMVC.Patterns;
using Basic.Components.Account;
using Basic.Components.UI;

public class BattlePanel : Panel {
	
	public const int STATUS_IDLE = 1;
	public const int STATUS_READY = 2;
	public const int STATUS_FIGHTING = 3;

	/// <summary>
	/// LATEST marks a state opened through GetCurrentChapter and FIX one opened through
	/// GotoChapter. While the panel is still NONE, neither entry point pushes a history record.
	/// </summary>
	public enum PanelType
	{
		LATEST = 1,
		FIX = 2,
		NONE = 3,
	}

	//外面需要获取的数据
	private Layout_BattlePanel _mLayout;
	/// <summary>
	/// Cached on first use from goTeamBattle, which itself is read through _layout.
	/// </summary>
	private Layout_TeamBattleLevelInfo _mTeamBattleInfoLayout;
	//可不可以点击
	public bool canClick;
	private bool _ifShowArrow;
	private Turn_data _nowTurn;
	private BattleChapterPanel _battleChapterPanel;
	private bool _isPassed;
	private BookChapter _bookChapter;
	private DotaType _dotaType;
	private BattleChapterPanel.ArrowType _arrowType;
	private int _turnId;
	private bool _ifClickedLeftOrRight;
	private int _lastTurnId;
	private List< BookChapter > _chapters;
	private int _nowChapterId;
	/// <summary>
	/// History stack of earlier panel states. _AddBattlePanelInfo pushes onto it, Revert pops its
	/// last entry, and _Dispose empties it.
	/// </summary>
	private List< BattlePanelInfo > _battlePanelInfos = new List<BattlePanelInfo>();
	/// <summary>
	/// Stays -1 until the first layout build; _BuildChapterLayout clamps it with Max(0, ...) when
	/// computing the scroll offset.
	/// </summary>
	private int _chapterIndex = -1;
	/// <summary>
	/// Replaced by the show argument on every GetCurrentChapter or GotoChapter call, so it may
	/// become null. Revert treats both null and a true result as "show this state again".
	/// </summary>
	private IsShowAgain _isShowAgain = () => {return true;};
	public delegate bool IsShowAgain();
	
	//一个章节的状态信息
	public class BattlePanelInfo
	{
		/// <summary>
		/// Snapshot of one panel state, filled by _AddBattlePanelInfo and consumed by
		/// Revert(BattlePanelInfo).
		/// </summary>
		public PanelType panelType;
		public DotaType dotaType;
		public BattleChapterPanel.ArrowType arrowType;
		public int turnId;
		public bool isPassed;
		public bool isShowArrow;
		/// <summary>
		/// Revert calls this delegate; a false result drops the record instead of restoring it.
		/// </summary>
		public IsShowAgain isShowAgain = () => {return true;};
	}

	//章节的ui布局
	private Layout_BattlePanel _layout
	{
		get
		{
			// The component is looked up once and then reused. Unity's overloaded null check also
			// makes it re-fetch if the cached component was destroyed.
			if( _mLayout == null )
			{
				_mLayout = GetComponent<Layout_BattlePanel>();
			}
			return _mLayout;
		}
	}
	private Layout_TeamBattleLevelInfo _teamBattleInfoLayout
	{
		get
		{
			if( _mTeamBattleInfoLayout == null )
			{
				// The team layout must be a component on the goTeamBattle object itself.
				_mTeamBattleInfoLayout = goTeamBattle.GetComponent<Layout_TeamBattleLevelInfo>();
			}
			return _mTeamBattleInfoLayout;
		}
	}

	public GameObject goArrow
	{
		get { return _layout.goArrow; }
	}

	public GameObject goFinger
	{
		get { return _layout.goFinger; }
	}
	
	public AsynPhalanx chaptersPhalanx
	{
		get { return _layout.chaptersPhalanx; }
	}
	
	//章节显示
	public UIScrollView scrollView
	{
		get { return _layout.scrollView; }
	}
	public bool ifShowArrow
	{
		get { return _ifShowArrow; }
		set { _ifShowArrow = value; }
	}
	//向前下一章节按钮
	public UIButton btnRight
	{
		get { return _layout.btnRight; }
	}
	//向后上一章节按钮
	public UIButton btnLeft
	{
		get { return _layout.btnLeft; }
	}
	public UIButton btnClose
	{
		get { return _layout.btnClose; }
	}
	public UIButton btnWebClose
	{
		get { return _layout.btnWebClose; }
	}
	//普通难度按钮
	public UIButton btnNormal
	{
		get { return _layout.btnNormal; }
	}
	//精英难度按钮
	public UIButton btnElite
	{
		get { return _layout.btnElite; }
	}
	//组队模式按钮
	public UIButton btnTeamBattle
	{
		get { return _layout.btnTeamBattle; }
	}
	public UILabel labelTitle
	{
		get { return _layout.labelTitle; }
	}
	//高亮显示的颜色
	public Color highLightColor
	{
		get { return _layout.highLightColor; }
	}
	//普通难度边框
	public string normalBackgroundStr
	{
		get { return _layout.normalBackgroundStr; }
	}
	//精英难度边框
	public string eliteBackgroundStr
	{
		get { return _layout.eliteBackgroundStr; }
	}
	//边框页面
	public List< UISprite > backgroundSprite
	{
		get { return _layout.backgroundSprite; }
	}
	//强光的背景
	public UISprite normalShining
	{
		get { return _layout.normalShining; }
	}
	//精英难度的强光背景
	public UISprite eliteShining
	{
		get { return _layout.eliteShining; }
	}
	//标题文字
	public GameObject goTitle
	{
		get { return _layout.goTitle; }
	}
	//边框1
	public UISprite imgBgFrame1
	{
		get { return _layout.imgBgFrame1; }
	}
	//边框2
	public GameObject imgBgFrame2
	{
		get { return _layout.imgBgFrame2; }
	}
	//组队模式
	public GameObject goTeamBattle
	{
		get { return _layout.goTeamBattle; }
	}
	//打开章节
	public int turnId {
		// Written only by GotoChapter; GetCurrentChapter leaves the previous value in place.
		get {
			return _turnId; 
		}
		private set {
			_turnId = value; 
		}
	}
	//箭头Fingler
	public BattleChapterPanel.ArrowType arrowType
	{
		get { return _arrowType; }
	}
	//章节难度
	public DotaType dotaType
	{
		get { return _dotaType; }
	}
	//箭头移动时间
	public float durationSeconds
	{
		get { return _layout.durationSeconds; }
	}
	//Arrow移动长度
	public int durationWidth
	{
		get { return _layout.durationWidth; }
	}
	//所有章节的记录
	public List< BattlePanelInfo > battlePanelInfos
	{
		get { return _battlePanelInfos; }
	}
	/// <summary>
	/// While true, the close button returns from the team detail view to the chapter row instead of
	/// closing the panel.
	/// </summary>
	public bool showingBattleLevel = false;
	/// <summary>
	/// Optional hooks, invoked only when non-null, as the team detail view opens and closes.
	/// </summary>
	public System.Action ShowBattleLevel;
	public System.Action HideBattleLevel;
	//获取模块的信息
	public Turn_data nowTurn
	{
		set { _nowTurn = value; }
		get { return _nowTurn; }
	}
	public bool isPassed
	{
		get { return _isPassed; }
		set { _isPassed = value; }
	}
	public BattleChapterPanel battleChapterPanel
	{
		get { return _battleChapterPanel; }
	}
	public BookProxy proxy
	{
		get {
			// Looked up from the facade on every access rather than cached.
			return Facade.Instance.RetrieveProxy(BookProxy.NAME) as BookProxy;
		}
	}
	public int chapterIndex
	{
		get { return _chapterIndex; }
	}
	//点击左右移动按钮
	public bool ifClickedLeftOrRight
	{
		get { return _ifClickedLeftOrRight; }
	}
	public int lastTurnId
	{
		get { return _lastTurnId;}
		set {_lastTurnId = value;}
	}
	public PanelType panelType
	{
		get { return _panelType; }
		set { _panelType = value; }
	}
	private PanelType _panelType = PanelType.NONE;
	public List< BookChapter > chapters
	{
		private set {
			_chapters = value;
		}
		get {
			return _chapters;
		}
	}
	public int nowChapterId
	{
		private set {
			_nowChapterId = value;
		}
		get {
			return _nowChapterId;
		}
	}
	#region Init

	void OnEnable()
	{
		base.OnEnable();
	}

	/// <summary>
	/// Subscribes every button and the scroll view's drag-finished event; _Dispose removes the same
	/// handlers, so the two lists must stay matched. The tutorial step is requested only when it is
	/// not yet passed, the player is level 11 or above, and the last turn of the first normal
	/// chapter has at least one star.
	/// </summary>
	protected override void _Init()
	{	
		btnClose.gameObject.SetActive(true);
		btnWebClose.gameObject.SetActive(false);
		_layout.smallMask.SetActive(false);
		ifShowArrow = false;
		Pool.GetComponent<UIEventListener>(btnRight).onClick += _OnClickBtnRight;
		Pool.GetComponent<UIEventListener>(btnLeft).onClick += _OnClickBtnLeft;
		Pool.GetComponent<UIEventListener>(btnClose).onClick += _OnClickBtnClose;
		Pool.GetComponent<UIEventListener>(btnWebClose).onClick += _OnClickBtnClose;
		Pool.GetComponent<UIEventListener>(btnNormal).onClick += _OnClickBtnNormal;
		Pool.GetComponent<UIEventListener>(btnElite).onClick += _OnClickBtnElite;
		Pool.GetComponent<UIEventListener>(btnTeamBattle).onClick += _OnClickBtnTeamBattle;
		//章节显示
		scrollView.onDragFinished += _OnScrollViewCentered;	
		ShowTitle();
		//新手引导
		BookChapter chapter = BookManager.instance.GetChapter(DotaType.Normal,0);
		// Reads the last turn of the first normal chapter.
		Turn_data data = BookManager.instance.GetTurnData(chapter.turns[chapter.turns.Count-1]);
		if (!GuideModule.IsToturialPassed (ToturialType.T1030_OPEN_FIGHT)) 
		{
			if (PlayerManager.me.playerLevel >= 11 && data != null && data.star > 0) 
			{			
				Debug.Log ("IsToturialPassed*******Open_Fight");
				Facade.Instance.SendNotification ("SHOW_TOTURIAL", new object[]{ToturialType.T1030_OPEN_FIGHT,1});
			}
		}
	}

	/// <summary>
	/// Clears the chapter row and the history, so a reopened panel starts with no saved states to
	/// revert to.
	/// </summary>
	protected override void _Dispose()
	{
		Pool.GetComponent<UIEventListener>(btnRight).onClick-= _OnClickBtnRight;
		Pool.GetComponent<UIEventListener>(btnLeft).onClick-= _OnClickBtnLeft;
		Pool.GetComponent<UIEventListener>(btnClose).onClick -= _OnClickBtnClose;
		Pool.GetComponent<UIEventListener>(btnWebClose).onClick -= _OnClickBtnClose;
		Pool.GetComponent<UIEventListener>(btnNormal).onClick -= _OnClickBtnNormal;
		Pool.GetComponent<UIEventListener>(btnElite).onClick -= _OnClickBtnElite;
		Pool.GetComponent<UIEventListener>(btnTeamBattle).onClick-= _OnClickBtnTeamBattle;
		scrollView.onDragFinished -= _OnScrollViewCentered;	
		ClearContent();
		//所有章节的记录
		_battlePanelInfos.Clear();
	}
	
	/// <summary>
	/// Finds the centered object's position among the phalanx items. IndexOf returns -1 when it is
	/// absent, which is clamped to 0. From that item it reads the chapter and its
	/// BattleChapterPanel, then refreshes the title, hint and arrows. Both arrow clicks and drags
	/// end here.
	/// </summary>
	void _OnScrollViewCentered()
	{
		_chapterIndex = System.Math.Max( 0, chaptersPhalanx.items.IndexOf(scrollView.gameObject.GetComponentInChildren<UICenterOnChild>().centeredObject.gameObject));
		_bookChapter = chaptersPhalanx.items[_chapterIndex].GetComponent< BattleChapterItem >().data.chapter;
		_battleChapterPanel = chaptersPhalanx.items[_chapterIndex].GetComponentInChildren< BattleChapterPanel >();
		
		_AdjustPageState();
		_ifClickedLeftOrRight = false;
		scrollView.isDrag = false;
	}

	public void OnClickBtnClose()
	{
		_OnClickBtnClose(gameObject);
	}

	/// <summary>
	/// Two-stage close: first from the team detail view back to the chapters, then the whole panel
	/// with two notifications.
	/// </summary>
	void _OnClickBtnClose( GameObject go )
	{
		if(showingBattleLevel)
		{
			showingBattleLevel = false;
			_HideTeamBattleLevel();
		}
		else
		{
			Audio.PlayClickClose();
			Facade.Instance.SendNotification("HIDE_BATTLE_PANEL");
			Facade.Instance.SendNotification("SEVEN_HIDE_TARGET_PANEL", SevenGotoCmd.Type.CommonPve);
		}
	}
	
	void _OnClickBtnLeft( GameObject go )
	{
		// canClick is cleared before the bounds check. On a successful move,
		// _UpdatePreAndNextBtnStatus (reached through _OnScrollViewCentered) may set it again.
		canClick = false;
		Audio.PlayClickOk();
		if( _chapterIndex <= 0 )
		{
			return;
		}
		_ifClickedLeftOrRight = true;
		// CenterOn starts the move. _OnScrollViewCentered is then called directly so the index and
		// page state update at once.
		scrollView.gameObject.GetComponentInChildren<UICenterOnChild>().CenterOn(chaptersPhalanx.items[ _chapterIndex - 1].transform);
		_OnScrollViewCentered();
	}
	
	void _OnClickBtnRight( GameObject go )
	{
		canClick = false;
		Audio.PlayClickOk();
		// The move is made only if a built item exists to the right. Otherwise the player gets a
		// hint only when the next chapter exists and its level limit exceeds the player's level.
		if( chaptersPhalanx.items.Count > _chapterIndex + 1 )
		{
			_ifClickedLeftOrRight = true;
			scrollView.gameObject.GetComponentInChildren<UICenterOnChild>().CenterOn(chaptersPhalanx.items[ _chapterIndex + 1 ].transform);
			_OnScrollViewCentered();
		}
		else
		{
			var nextChapter = BookManager.instance.GetNextPage(_bookChapter);
			if (nextChapter != null && nextChapter.chapter.levelLimit > PlayerManager.me.playerLevel) 
			{
				Hint.Show(OTManager.Get("copy_turn_level_limit", nextChapter.chapter.levelLimit.ToString()));
			}
		}
	}
	
	void _OnClickBtnNormal( GameObject go )
	{
		// Clicking the difficulty that is already shown does nothing.
		if( _dotaType == DotaType.Normal )
		{
			return;
		}
		ShowChapter(DotaType.Normal);
	}

	void _OnClickBtnElite( GameObject go )
	{
		if( _dotaType == DotaType.Elite )
		{
			return;
		}
		ShowChapter(DotaType.Elite);
	}

	void _OnClickBtnTeamBattle(GameObject go)
	{
		if( _dotaType == DotaType.TeamCopy )
		{
			return;
		}
		// Without a guild the click does nothing. With one, showPanelAfterGetData is set before
		// request 30301 is sent with no body.
		if (GuildManager.instance.isHaveGuild)
		{
			BookManager.instance.showPanelAfterGetData = true;
			ProtocolManager.Send(30301, null);
		}
	}

		
	public void ShowChapter( DotaType type)
	{
		// The row is cleared here. Rebuilding is left to the handler of SHOW_BATTLE_PANEL, which
		// receives the chosen type.
		Audio.PlayClickOk();
		ifShowArrow = false;
		ClearContent();
		Facade.Instance.SendNotification("SHOW_BATTLE_PANEL", type);
	}

	public void ShowTeamBattleLevel()
	{
		// Must be set before UpdateBattleLevelData, which does nothing while this flag is false.
		showingBattleLevel = true;
		if(BookManager.instance.teamCopyTurnDataDown != null)
			StartCoroutine("_RequestTeamCopyTurnData");
		goTitle.gameObject.SetActive(false);
		goTeamBattle.gameObject.SetActive(true);
		UpdateBattleLevelData();
		// Listeners are added on every show and removed on every hide; the calls must stay
		// balanced or the fight and ranking clicks would fire more than once.
		_InitTeamBattleInfoListener();
		if( ShowBattleLevel != null )
        {
            ShowBattleLevel();
        }
		//隐藏左右侧箭头
		btnLeft.gameObject.SetActive(false);
		btnRight.gameObject.SetActive(false);
	}

	void _HideTeamBattleLevel()
	{
        showingBattleLevel = false;
		if(BookManager.instance.teamCopyTurnDataDown != null)
            StopCoroutine("_RequestTeamCopyTurnData");
		goTitle.gameObject.SetActive(true);
		goTeamBattle.gameObject.SetActive(false);
		_RemoveTeamBattleInfoListener();
		if( HideBattleLevel != null )
		{
		    HideBattleLevel();
		}
		// Re-applies the title, hint and prev/next buttons for the current chapter index.
		_AdjustPageState();
	}

	void _InitTeamBattleInfoListener()
	{
		Pool.GetComponent<UIEventListener>(_teamBattleInfoLayout.btnRanking).onClick += _OnClickBtnRanking;
		Pool.GetComponent<UIEventListener>(_teamBattleInfoLayout.btnFight).onClick += _OnClickBtnFight;
	}

	void _RemoveTeamBattleInfoListener()
	{
		Pool.GetComponent<UIEventListener>(_teamBattleInfoLayout.btnRanking).onClick -= _OnClickBtnRanking;
		Pool.GetComponent<UIEventListener>(_teamBattleInfoLayout.btnFight).onClick -= _OnClickBtnFight;
	}

	void _OnClickBtnRanking(GameObject go)
	{
		Facade.Instance.SendNotification("SHOW_HIGHEST_DAMAGE_RECORD_PANEL");
	}

	void _OnClickBtnFight(GameObject go)
	{
		// Looks up detail data for the current team chapter id; if none is found the click does
		// nothing.
		var chapterData = System.Array.Find<GetTeamCopyDetailDataDown>(BookManager.instance.teamCopyChapterData, it => it.chapterId == BookManager.instance.currentTeamChapterId);
		if(chapterData != null)
		{
			if(chapterData.remaindTimes > 0)
			{
				// The detail view is hidden, which also stops polling, before lock request 30303
				// is sent with the current turn id and type 1.
				_HideTeamBattleLevel();
				ProtocolManager.Send(30303, new LockTeamCopyUp(){turnId = BookManager.instance.currentTeamCopyTurnId, type = 1});
			}
			else
			{
				Hint.Show(OTManager.Get("team_copy_no_enough_times"));
			}
		}
	}

	/// <summary>
	/// Sends request 30302 every 5 seconds, with the first send after the first wait. It stops
	/// after 7200 seconds, that is 1440 requests. currentTeamCopyTurnId is re-read on each send, so
	/// a change of turn is picked up.
	/// </summary>
	IEnumerator _RequestTeamCopyTurnData()
	{
        float time = 0;
        float maxTime = 60 * 60 * 2;
        while(time < maxTime)
        {
    		yield return new WaitForSeconds(5);
            time += 5;
    		ProtocolManager.Send(30302, new GetTeamCopyTurnDataUp(){turnId = BookManager.instance.currentTeamCopyTurnId});
        }
	}

	/// <summary>
	/// Fills the detail view from the configured turn plus the latest server data, and does nothing
	/// outside the detail view.
	/// </summary>
	public void UpdateBattleLevelData()
	{
		if(showingBattleLevel)
		{
			BookChapter bookChapter = BookManager.instance.FindChapter(DotaType.TeamCopy, BookManager.instance.currentTeamChapterId);
			_teamBattleInfoLayout.txtEnergyCost.text = "0";
			var turnData = BookManager.instance.teamCopyTurnDataDown;
			var turn = bookChapter.turns.Find( it => it.id == BookManager.instance.currentTeamCopyTurnId ).turn;
			_teamBattleInfoLayout.txtBattleName.text = turn.sname;
			_teamBattleInfoLayout.txtBattleDesc.text = turn.desc;
			var emenylist =  new List<HeroDynamicData>();
			// currentOrder is the configured wave count: 3 if order2 has enemies, else 2 if order1
			// has any, else 1. maxOrder starts equal to it and is then replaced by the server's
			// orderId when data exists. For example, a turn with only order0 and order1 and a
			// server orderId of 1 shows 1 and 2, and lists the order0 enemies.
			int maxOrder = 1;
			int currentOrder = 1;
			if(turn.order2 != null && turn.order2.Count > 0)
			{
				maxOrder = 3;
				currentOrder = 3;
			}
			else if(turn.order1 != null && turn.order1.Count>0)
			{
				maxOrder = 2;
				currentOrder = 2;
			}
			if(turnData != null)
			{
				maxOrder = turnData.orderId;
			}
			_teamBattleInfoLayout.txtOrderInfo.text = OTManager.Get("team_copy_current_order_info", maxOrder.ToString(), currentOrder.ToString());
			// The enemy list follows maxOrder: 3 selects order2, 2 selects order1, and any other
			// value selects order0.
			if(maxOrder == 3)
			{
				emenylist = turn.order2;
			}
			else if(maxOrder == 2)
			{
				emenylist = turn.order1;
			}
			else
			{
				emenylist = turn.order0;
			}
			_teamBattleInfoLayout.phxboxEnemy.Reset(1,emenylist.Count,emenylist.Count);
			for(int i = 0; i < emenylist.Count; i++)
			{
				var photo = Pool.GetComponent<HeroPhoto>(_teamBattleInfoLayout.phxboxEnemy.items[i]);
				var heroData = emenylist[i];
				var isBoss = emenylist[i].isBoss;
				// Health is 0 without server data; otherwise it is the hpProcess of the enemyInfo
				// entry whose enemyId matches this enemy's turnEnemyId.
				var hp = turnData == null ? 0 : System.Array.Find<EnemyInfo>(turnData.enemyInfo, it => it.enemyId == emenylist[i].turnEnemyId).hpProcess;
				photo.UpdateContent(heroData, isBoss , hp);
			}
			_teamBattleInfoLayout.phxboxThings.Reset(1,turn.rewards.Count, turn.rewards.Count);
			for(int i = 0; i < turn.rewards.Count; i++)
			{
				var icon = Pool.GetComponent<ImageIcon>(_teamBattleInfoLayout.phxboxThings.items[i]);
				icon.UpdateContent(turn.rewards[i].itemId, 0);
			}
			// State 1 hides the status row. State 2 shows it as ready, and any other state shows
			// it as fighting.
			if(turnData != null && turnData.state != 1)
			{
				_teamBattleInfoLayout.goStatusInfo.gameObject.SetActive(true);
				_teamBattleInfoLayout.imgPlayerIcon.spriteName = turnData.icon.ToString();
				var entity = ItemManager.instance.GetGoodsEntity(turnData.nowFrame);
				if (entity != null)
				{
					_teamBattleInfoLayout.imgPlayerIconFrame.spriteName = entity.icon;
				}
				_teamBattleInfoLayout.txtPlayerName.text = turnData.nickName;
				_teamBattleInfoLayout.txtStatus.text = OTManager.Get(turnData.state == 2 ? "team_copy_status_ready" : "team_copy_status_fighting");
			}
			else
			{
				_teamBattleInfoLayout.goStatusInfo.gameObject.SetActive(false);
			}
			// The fight button appears only with server data, state 1, and at least one enemy
			// whose hpProcess is above 0.
			_teamBattleInfoLayout.btnFight.gameObject.SetActive(turnData != null && turnData.state == 1 && System.Array.Exists(turnData.enemyInfo, it => it.hpProcess > 0));
		}
	}
	
	/// <summary>
	/// In each of these three methods the selected tab gets the "b" sprite set and the other two
	/// tabs get the "a" set. Only the elite layout swaps the frame sprite and shows imgBgFrame2.
	/// </summary>
	void _SetNormalButton()
	{
		imgBgFrame1.spriteName = "bk_paihangbang_1";
		imgBgFrame2.gameObject.SetActive(false);
		//回调按钮设置
		btnNormal.normalSprite = "an_putong_b_1";
		btnNormal.pressedSprite = "an_putong_b_2";
		btnNormal.hoverSprite = "an_putong_b_1";
		btnElite.normalSprite = "an_jingying_a_1";
		btnElite.pressedSprite = "an_jingying_a_2";
		btnElite.hoverSprite = "an_jingying_a_1";
		btnTeamBattle.normalSprite = "an_gh_tuandui_a_1";
		btnTeamBattle.pressedSprite = "an_gh_tuandui_a_2";
		btnTeamBattle.hoverSprite = "an_gh_tuandui_a_1";
	}

	void _SetEliteButton()
	{
		imgBgFrame1.spriteName = "bk_zhutikuang_01";
		imgBgFrame2.gameObject.SetActive(true);
		//回调按钮设置
		btnNormal.normalSprite = "an_putong_a_1";
		btnNormal.pressedSprite = "an_putong_a_2";
		btnNormal.hoverSprite = "an_putong_a_1";
		btnElite.normalSprite = "an_jingying_b_1";
		btnElite.pressedSprite = "an_jingying_b_2";
		btnElite.hoverSprite = "an_jingying_b_1";
		btnTeamBattle.normalSprite = "an_gh_tuandui_a_1";
		btnTeamBattle.pressedSprite = "an_gh_tuandui_a_2";
		btnTeamBattle.hoverSprite = "an_gh_tuandui_a_1";
	}

	void _SetTeamButton()
	{
		imgBgFrame1.spriteName = "bk_paihangbang_1";
		imgBgFrame2.gameObject.SetActive(false);
		//回调按钮设置
		btnNormal.normalSprite = "an_putong_a_1";
		btnNormal.pressedSprite = "an_putong_a_2";
		btnNormal.hoverSprite = "an_putong_a_1";
		btnElite.normalSprite = "an_jingying_a_1";
		btnElite.pressedSprite = "an_jingying_a_2";
		btnElite.hoverSprite = "an_jingying_a_1";
		btnTeamBattle.normalSprite = "an_gh_tuandui_b_1";
		btnTeamBattle.pressedSprite = "an_gh_tuandui_b_2";
		btnTeamBattle.hoverSprite = "an_gh_tuandui_b_1";
	}

	#endregion
	
	/// <summary>
	/// Only records the chapter; nothing on screen is refreshed.
	/// </summary>
	public void UpdateBattlePanel()
	{
		UpdateBattlePanel(_bookChapter);
	}
	
	public void UpdateBattlePanel( BookChapter bookchapter )
	{
		_bookChapter = bookchapter;
	}
	
	public void GetCurrentChapter( DotaType dotaType, BattleChapterPanel.ArrowType arrowType = BattleChapterPanel.ArrowType.ARROW , bool ifStore = true , IsShowAgain show = null )
	{
		// Resolves the proxy's current chapter for the type, then continues by chapter.
		GetCurrentChapter(proxy.GetCurrentChapter(dotaType), arrowType, ifStore, show);
	}
	
	//显示最新的章节
	public void GetCurrentChapter( BookChapter bookChapter, BattleChapterPanel.ArrowType arrowType = BattleChapterPanel.ArrowType.ARROW , bool ifStore = true, IsShowAgain show = null )
	{
		int newChapterIndex = BookManager.instance.GetChapterIndex(bookChapter);
		// A chapter that BookManager cannot index is ignored without any change.
		if( newChapterIndex >= 0 )
		{
			GetCurrentChapter(bookChapter, newChapterIndex, arrowType, ifStore,show);
		}
	}
	
	//显示最新的章节
	public void GetCurrentChapter( BookChapter bookchapter, int chapterIndex ,BattleChapterPanel.ArrowType arrowType = BattleChapterPanel.ArrowType.ARROW , bool ifStore = true , IsShowAgain show = null )
	{
		// The outgoing state is pushed before any field is overwritten. The push happens only when
		// a state already exists and ifStore is true; Revert passes false so that restoring does
		// not push again.
		if(ifStore)
		{
			if( panelType != PanelType.NONE )
			{
				_AddBattlePanelInfo();
			}
		}
		
		_bookChapter = bookchapter;
		_dotaType = bookchapter.type;
		labelTitle.text = _bookChapter.chapter.name;
		_isShowAgain = show;
		_arrowType = arrowType;
		// The latest-chapter view always turns the hint on. _turnId is left unchanged.
		_ifShowArrow = true;
		panelType = PanelType.LATEST;
		if(panelType == PanelType.NONE)
		{
			panelType = PanelType.LATEST;
		}
		_UpdateBorder();
		_UpdateBtnStatus();
		_UpdatePreAndNextBtnStatus();
		// UpdateContent builds the row and sets _chapterIndex. _OnScrollViewCentered then reads
		// the centered item to refresh the chapter and page state.
		UpdateContent( _dotaType, chapterIndex);
		_OnScrollViewCentered();
	}

	/// <summary>
	/// Refreshes the title and prev/next buttons from the centered item, and records the team
	/// chapter id when it is a team copy.
	/// </summary>
	void _AdjustPageState()
	{
		var battleItem = chaptersPhalanx.items[ _chapterIndex ].GetComponent< BattleChapterItem >();
		labelTitle.text = battleItem.data.chapter.chapter.name;
		if(battleItem.data.chapter.type == DotaType.TeamCopy)
		{
			BookManager.instance.currentTeamChapterId =battleItem.data.chapter.id;
		}
		_UpdatePreAndNextBtnStatus();
		// The hint appears only on the item the row was built around (buildIndex 0). ARROW shows
		// the arrow and any other type shows the finger, each according to ifShowArrow; every
		// other item hides both.
		if( battleItem.data.buildIndex == 0 )
		{	if(_arrowType == BattleChapterPanel.ArrowType.ARROW || (_arrowType == BattleChapterPanel.ArrowType.ARROW && _arrowType == BattleChapterPanel.ArrowType.ARROW))
			{
				goArrow.SetActive(ifShowArrow);
				goFinger.SetActive(false);
			}
			else
			{
				goFinger.SetActive(ifShowArrow);
				goArrow.SetActive(false);
			}
		}
		else
		{
			goFinger.SetActive(false);
			goArrow.SetActive(false);
		}
	}

	public void UpdateContent(DotaType type ,int index)
	{
		// On an inactive GameObject nothing is built, and _dotaType and _chapterIndex keep their
		// old values.
		if(!gameObject.activeSelf)
		{
			return;
		}
		_dotaType = type;
		if(_dotaType == DotaType.Normal)
		{
			_SetNormalButton();
		}
		else if (_dotaType == DotaType.Elite)
		{
			_SetEliteButton();
		}
		else if(_dotaType == DotaType.TeamCopy)
		{
			_SetTeamButton();
		}
		// Only chapters BookManager reports as fightable are laid out.
		chapters = BookManager.instance.GetCanFightChapter(type);
		_BuildChapterLayout(index);
	}
	
	//建立所有章节层
	private void _BuildChapterLayout(int newChapterIndex)
	{
		chapters.Sort((c1, c2) => {return c1.id.CompareTo(c2.id);});
		var chapterDatas = new BattleChapterItem.Data[ _chapters.Count ];
		
		chapterDatas[ newChapterIndex ] = new BattleChapterItem.Data() { arrowType = _arrowType, turnId = _turnId, chapterIndex = newChapterIndex, parent = this, chapter = _chapters[ newChapterIndex ] };
		for( int j = newChapterIndex - 1, buildIndex = 1; j >= 0; --j )
		{
			chapterDatas[ j ] = new BattleChapterItem.Data() { arrowType = _arrowType, turnId = _turnId, chapterIndex = j, parent = this, chapter = _chapters[ j ], buildIndex = buildIndex++ };
		}
		for( int j = newChapterIndex + 1, buildIndex = 1; j < _chapters.Count; ++j )
		{
			chapterDatas[ j ] = new BattleChapterItem.Data() { arrowType = _arrowType, turnId = _turnId, chapterIndex = j, parent = this, chapter = _chapters[ j ], buildIndex = buildIndex++ };
		}

		chaptersPhalanx.Build<BattleChapterItem, BattleChapterItem.Data>( 1, chapterDatas.Length, chapterDatas );
		// The view is shifted by (old index − new index) × spacing.x before centering; from index
		// 0 to 3 with spacing 400 that is −1200. _chapterIndex is updated last because this line
		// needs the old value.
		float move = ( Mathf.Max(0, _chapterIndex) - newChapterIndex ) * chaptersPhalanx.spacing.x;
		scrollView.MoveRelative(new Vector3(move, 0f, 0f));
		scrollView.gameObject.GetComponentInChildren<UICenterOnChild>().CenterOn(chaptersPhalanx.items[newChapterIndex].transform);
		_chapterIndex = newChapterIndex;
	}
	
	//添加章节记录
	private void _AddBattlePanelInfo()
	{
		// Captures the current type, arrow mode, turn, pass flag, hint flag and show delegate.
		_battlePanelInfos.Add(new BattlePanelInfo(){panelType = panelType, arrowType = arrowType, dotaType = dotaType, turnId = turnId,isPassed = isPassed, isShowAgain = _isShowAgain, isShowArrow = _ifShowArrow});
	}
	
	//更新页面边框
	private void _UpdateBorder()
	{
		if( _bookChapter.type == DotaType.Normal )
		{
			backgroundSprite.ForEach(item => {item.spriteName = normalBackgroundStr; } );
		}
		else if( _bookChapter.type == DotaType.Elite )
		{
			backgroundSprite.ForEach(item => {item.spriteName = eliteBackgroundStr; } );
		}
		else
		{
			backgroundSprite.ForEach(item => {item.spriteName = normalBackgroundStr; } );
		}
	}
	
	#region 打开固定章节
	
	public void GotoChapter( int turnId , BattleChapterPanel.ArrowType arrowType = BattleChapterPanel.ArrowType.FINGER , bool ifStore = true , IsShowAgain show = null)
	{
		// Resolves the chapter that contains the turn, then continues by chapter.
		GotoChapter(BookManager.instance.GetBookTurn(turnId).chapter, turnId, arrowType , ifStore , show);
	}
	
	public void GotoChapter( BookChapter bookChapter, int turnId , BattleChapterPanel.ArrowType arrowType = BattleChapterPanel.ArrowType.FINGER , bool ifStore = true , IsShowAgain show = null)
	{
		int newChapterIndex = BookManager.instance.GetChapterIndex(bookChapter);
		if( newChapterIndex >= 0 )
		{
			GotoChapter(bookChapter, newChapterIndex, turnId, arrowType, ifStore,show);
		}
	}
	
	public void GotoChapter( BookChapter bookChapter, int chapterIndex , int turnId , BattleChapterPanel.ArrowType arrowType = BattleChapterPanel.ArrowType.FINGER , bool ifStore = true , IsShowAgain show = null)
	{
		Log.Debug("Go to chapter----");
		// Resets the panel's local position before rebuilding.
		transform.localPosition = Vector3.zero;
		
		if(ifStore)
		{
			if( panelType != PanelType.NONE )
			{
				_AddBattlePanelInfo();
			}
		}
		
		_bookChapter = bookChapter;
		_dotaType = bookChapter.type;
		_arrowType = arrowType;
		_turnId = turnId;
		_isShowAgain = show;
		// Unlike GetCurrentChapter, this does not set _ifShowArrow, so the hint keeps its current
		// flag. It also does not call _OnScrollViewCentered afterwards.
		panelType = PanelType.FIX;
		labelTitle.text = _bookChapter.chapter.name;
		_UpdateBorder();
		_UpdateBtnStatus();
		_UpdatePreAndNextBtnStatus();
		ClearContent();
		UpdateContent( _dotaType, chapterIndex);
	}

	//清楚所有内容
	public void ClearContent()
	{
		if( null != chaptersPhalanx )
		{
			chaptersPhalanx.Build<BattleChapterItem, BattleChapterItem.Data>( 0, 0, new BattleChapterItem.Data[]{});
		}
	}
	#endregion
	//近几点
	public void OnEnter( Turn_data t )
	{
		// Records the turn being entered so that Store can read its stars.
		nowTurn = t;
	}
	
	//存储信息
	public void Store()
	{
		isPassed = nowTurn == null ? false : nowTurn.star > 0;
		nowTurn = null;
		_AddBattlePanelInfo();
	}
	
	//再回到页面
	public void Revert()
	{
		// Pops the newest record. If its delegate returns false, the record is dropped and the
		// next one is tried; once none remain, the panel closes. With records A then B, and B's
		// delegate returning false, B is discarded and A is restored. With no history at all, the
		// panel rebuilds from its current fields.
		_UpdateBtnStatus();
		ClearContent();
		if( _battlePanelInfos.Count > 0 )
		{
			var info = _battlePanelInfos[_battlePanelInfos.Count - 1];
			_battlePanelInfos.RemoveAt( _battlePanelInfos.Count - 1 );
			if (info != null && info.isShowAgain != null && !info.isShowAgain())
			{
				if(_battlePanelInfos.Count > 0)
					Revert();
				else
					_OnClickBtnClose(null);
			}
			else
			{
				Revert(info);
			}
		}
		else
		{
			Revert( new BattlePanelInfo(){ panelType = panelType, arrowType = arrowType, dotaType = dotaType, turnId = turnId });
		}
	}
	
	//在还原的时候更改
	public void Revert( BattlePanelInfo info )
	{
		isPassed = info.isPassed;
		_ifShowArrow = info.isShowArrow;
		if( info.panelType == PanelType.LATEST )
		{
			GetCurrentChapter( info.dotaType, info.arrowType, false, info.isShowAgain);
		}
		else
		{
			GotoChapter( info.turnId, info.arrowType, false, info.isShowAgain);
		}
	}

	/// <summary>
	/// The elite tab appears when the first elite chapter's level limit is at most the player's
	/// level. The team tab also requires a guild.
	/// </summary>
	void _UpdateBtnStatus()
	{
		var eliteChapter = BookManager.instance.GetChapter(DotaType.Elite,0);
		var hardChapter = BookManager.instance.GetChapter(DotaType.TeamCopy,0);
		btnElite.gameObject.SetActive(eliteChapter.chapter.levelLimit <= PlayerManager.me.playerLevel);
		btnTeamBattle.gameObject.SetActive(GuildManager.instance.isHaveGuild && hardChapter.chapter.levelLimit <= PlayerManager.me.playerLevel);
	}
	
	/// <summary>
	/// The left button hides at index 0 or below; when it reappears, its tween is synced to the
	/// right button's. The right button hides when a normal or elite chapter still has a turn
	/// without data or stars, at the last fightable team chapter, when there is no next page, or
	/// when the next page is elite and its related normal chapter is not passed. canClick is set
	/// true only on the team-end, no-next-page and final paths.
	/// </summary>
	private void _UpdatePreAndNextBtnStatus()
	{
		//前后按钮是否要缓存
		bool bTween = false;
		if( _chapterIndex <= 0 )
		{
			btnLeft.gameObject.SetActive(false);
		}
		else if (! btnLeft.gameObject.activeSelf )
		{
			btnLeft.gameObject.SetActive(true);
			_ResetTweenPosition(btnRight.gameObject, btnLeft.gameObject);
		}
		switch (_bookChapter.type)
		{
		case DotaType.Normal:
			foreach (var turnId in _bookChapter.turns)
			{
				var turnData = BookManager.instance.GetTurnData(turnId);
				if (turnData == null ||turnData.star <= 0)
				{
					btnRight.gameObject.SetActive(false);
					return;
				}
			}
			break;
		case DotaType.Elite:
			foreach (var turn in _bookChapter.turns)
			{
				var turnData = BookManager.instance.GetTurnData(turn);
				if (turnData == null || turnData.star <= 0)
				{
					btnRight.gameObject.SetActive(false);
					return;
				}
			}
			break;
		case DotaType.TeamCopy:
			if (_chapterIndex >= BookManager.instance.GetCanFightChapter(dotaType).Count -1)
			{
				btnRight.gameObject.SetActive(false);
				canClick = true;
				return;
			}
			break;
		}
		var nextChapter = BookManager.instance.GetNextPage(_bookChapter);
		if (nextChapter == null)
		{
			btnRight.gameObject.SetActive(false);
			canClick = true;
			return;
		}
		// When the right button has just been shown, both buttons are snapped to their tween start
		// and played forward together.
		if( ! btnRight.gameObject.activeSelf )
		{
			bTween = true;
			btnRight.gameObject.SetActive(true); 
			_ResetTweenPosition(btnLeft.gameObject, btnRight.gameObject);
		}
		
		//下一页
		if( bTween )
		{
			btnLeft.transform.localPosition = btnLeft.GetComponent<TweenPosition>().from;
			btnLeft.GetComponent<TweenPosition>().PlayForward();
			btnRight.transform.localPosition = btnRight.GetComponent<TweenPosition>().from;
			btnRight.GetComponent<TweenPosition>().PlayForward();
		}
		if( nextChapter == null || ( nextChapter.type == DotaType.Elite && ! BookManager.instance.IsRelatedNormalChapterPassed( nextChapter) ) )
		{
			btnRight.gameObject.SetActive(false);
			return;
		}
		canClick = true;
	}
	
	//两个按钮同步
	private void _ResetTweenPosition( GameObject refGo, GameObject targetGo )
	{
		var refTween = refGo.GetComponent<TweenPosition>();
		var targetTween = targetGo.GetComponent<TweenPosition>();
		targetTween.tweenFactor = refTween.tweenFactor;
		if( refTween.direction == AnimationOrTween.Direction.Forward )
		{
			targetTween.PlayForward();
		}
		else if( refTween.direction == AnimationOrTween.Direction.Reverse )
		{
			targetTween.PlayReverse();
		}
		else
		{
			targetTween.Toggle();	
		}
	}

	/// <summary>
	/// Shown on init and on leaving the team detail view; hidden while that view is open.
	/// </summary>
	public void ShowTitle()
	{
		goTitle.SetActive(true);
	}
	
	public void HideTitle()
	{
		goTitle.SetActive(false);
	}
}
