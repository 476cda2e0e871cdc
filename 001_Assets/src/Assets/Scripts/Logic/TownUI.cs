/*
 * Drives the town screen's HUD. Widgets are read lazily from a Layout_TownUI component; clicks and
 * manager events are wired in _Init and removed in _Dispose. Buttons and red dots are toggled from
 * player, task, activity and time data. A state stack inherited from TownUIBase (_states) decides
 * which HUD regions show: chat and horn visibility are saved when the first state is pushed and
 * reapplied once the stack is empty. Whenever a button in the row is shown or hidden,
 * UpdateIconPosition lays the visible ones out again, and a coroutine refreshes red dots once per
 * second.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Patterns;
using Basic.Managers;

public class TownUI : TownUIBase
{
	/// <summary>
	/// Static, so it is shared by every TownUI instance: the right bar notification is sent only
	/// the first time any instance runs _Init.
	/// </summary>
	static bool isFirstTime = true;

	/// <summary>
	/// Cache for the layout component, filled on the first access through _layout.
	/// </summary>
	Layout_TownUI _mLayout;
	public GameObject objShowNewPrivateChat;
	/// <summary>
	/// Chat button visibility captured when the state stack is empty, in PushState and
	/// CheckBackToTown. _UpdateState reapplies it to both the chat and Facebook bind buttons once
	/// the stack is empty again.
	/// </summary>
	private bool _bChatButtonState;
	/// <summary>
	/// Makes the download gift panel open by itself only once per instance, because UpdateOtherInfo
	/// runs on every state change.
	/// </summary>
	private bool _firstInDownloadGift = true;

	public GameObject ShineShow
	{
		get { return _layout.shineShow; }
	}

	/// <summary>
	/// Every widget property goes through here, so all of them need a Layout_TownUI on this same
	/// GameObject.
	/// </summary>
	Layout_TownUI _layout
	{
		get
		{
			if (_mLayout == null)
				_mLayout = GetComponent<Layout_TownUI>();
			return _mLayout;
		}
	}

	public UISprite showSignIn
	{
		get
		{
			return _layout.showSignIn;
		}
	}

	public UIButton btnFlashCard
	{
		get
		{
			return _layout.btnFlashCard;
		}
	}

	public UIButton btnShowRightTownBar
	{
		get
		{
			return _layout.btnShowRightTownBar;
		}
	}

	public UISprite activityShow
	{
		get
		{
			return _layout.activityShow;
		}
	}
	public UISprite sevenActivityShow
	{
		get
		{
			return _layout.sevenActivityShow;
		}
	}

	public UISprite flashCardShow
	{
		get
		{
			return _layout.flashCardShow;
		}
	}
	public GameObject hideButton
	{
		get
		{
			return _layout.hideButton;
		}
	}

	public UISprite downGift
	{
		get
		{
			return _layout.downGift;
		}
	}

	public UIButton btnChat
	{
		get { return _layout.btnChat; }
	}

	public GameObject goRight
	{
		get
		{
			return _layout.goRight;
		}
	}

	public UISprite mainShow
	{
		get
		{
			return _layout.mainShow;
		}
	}
	/// <summary>
	/// Looked up from the facade on each access rather than cached.
	/// </summary>
	ChatProxy _chatProxy
	{
		get
		{
			return Facade.Instance.RetrieveProxy(ChatProxy.NAME) as ChatProxy;
		}
	}

	public UIButton btnSpecialActivity
	{
		get { return _layout.btnSpecialActivity; }
	}
	public UIButton btnSuperLottery
	{
		get { return _layout.btnSuperLottery; }
	}
	UIButton _firstRechargeBtn { get { return _layout.firstRechargeBtn; } }

	GameObject _firstRechargeFx { get { return _layout.firstRechargeFx; } }

	/// <summary>
	/// The first recharge effect stays visible until the button is clicked once, and ShowShineShow
	/// reapplies this flag each time it runs.
	/// </summary>
	bool isFirstClickRecharge = true;

	UIButton recommondHero { get { return _layout.recommondHero; } }

	UIButton _btnSevenDayActivity { get { return _layout.btnSevenDayActivity; } }
	UIButton _btnLimitedTime { get { return _layout.btnLimitedTime; } }

	public GameObject limitedRedPoint { get { return _layout.LimitedRedPoint; } }

	protected new void Awake()
	{
		base.Awake();
		// Falls back to finding the marker by child name when it was not assigned in the
		// inspector; its starting visibility comes from the login chat flag.
		if (objShowNewPrivateChat == null)
		{
			objShowNewPrivateChat =
				UIUtil.GetChildByName<Transform>(gameObject, "SprNewPrivateChat", true).gameObject;
		}
		objShowNewPrivateChat.gameObject.SetActive(GetDataOnce.login_chat);
	}

	protected override void _Init()
	{
		base._Init();
		Pool.GetComponent<UIEventListener>(_firstRechargeBtn).onClick += _OnClickFirstRechargeBtn;
		Pool.GetComponent<UIEventListener>(btnShowRightTownBar).onClick += _OnClickRightTownBar;
		Pool.GetComponent<UIEventListener>(btnChat).onClick += _OnClickChat;
		// Assignment replaces any handlers already on this listener instead of adding to them like
		// the other buttons.
		Pool.GetComponent<UIEventListener>(btnFlashCard).onClick = _OnClickActivity;

		Pool.GetComponent<UIEventListener>(_btnSevenDayActivity).onClick += _OnClickSevenDayActivityBtn;
		Pool.GetComponent<UIEventListener>(recommondHero).onClick += _OnClickRecommondHero;
		Pool.GetComponent<UIEventListener>(_btnLimitedTime).onClick += _OnClickLimitedTime;
		// Each subscription here is paired with a RemoveListener in _Dispose; UPDATE_PLAYER drives
		// two handlers.
		EventManager.AddListener<Action>(NewActivityManager.instance, "EVENT_UPDATE_NEW_ACTIVITY", _OnActivityUpdate);
		EventManager.AddListener<Action>(NewActivityManager.instance, "SEVEN_VIEW_TO_CHAT", _OnSevenActivityViewToChatView);
		EventManager.AddListener<Action>(QTEManager.Instance, "UPDATE_FLASHCARD_ICON", _OnFlashCardUpdate);
		EventManager.AddListener<Action>(PlayerManager.instance, "UPDATE_PLAYER", _ShowRecommondHero);
		EventManager.AddListener<Action>(PlayerManager.instance, "UPDATE_LIMITED_RED_POINT", _UpdateLimitedRedPoint);
		EventManager.AddListener<Action>(PlayerManager.instance, "UPDATE_PLAYER", _ShowLimitedTimeHero);
		// Run once right away so the buttons match the current data before any event arrives.
		_ShowRecommondHero();
		_ShowLimitedTimeHero ();
		// The super lottery button starts hidden, so UpdateIconPosition skips it.
		if (btnSuperLottery != null) {
			btnSuperLottery.gameObject.SetActive (false);
		}
		EventManager.AddListener<Action> (PlayerManager.instance, "UPDATE_SUPER_LOTTERY_RED_POINT", _OnSuperLotteryRedPointUpdate);

		// In USE_RESOURCES mode the gift gets no click handler, and _UpdateDownloadGifStatus keeps
		// it hidden.
		if (downGift != null && !GameConfig.USE_RESOURCES)
		{
			Pool.GetComponent<UIEventListener>(downGift).onClick += _OnClickDownGift;
		}

		// Hidden until a SHOW_HIDE_MODULE event reports the module flag.
		btnFlashCard.gameObject.SetActive(false);
		EventManager.AddListener<Action>(PlayerManager.instance, "SHOW_HIDE_MODULE", _DealHideModule);
		UpdateOtherInfo();
		if (isFirstTime)
		{
			Facade.Instance.SendNotification("SHOW_TOWNUI_RIGHT_BAR");
			isFirstTime = false;
		}
		_ForceToRename();
		ShowShineShow();
		// Seeds the sign-in flag from the login data; _UpdateSignShow reads it every second from
		// the hot area loop.
		SignInManager.instance.isOperate = GetDataOnce.login_day_sign;
	}
		
	void _UpdateLimitedRedPoint()
	{
		limitedRedPoint.gameObject.SetActive (GetDataOnce.login_limited_hero);
	}

	void _OnClickRecommondHero(GameObject go)
	{
		Audio.PlayClickOk ();
		Facade.Instance.SendNotification ("SHOW_HERO_RECOMMONDPANEL");
	}

	void _OnClickLimitedTime(GameObject go)
	{
		Audio.PlayClickOk ();
		// Sends protocol message 40001 with a null payload instead of opening a panel directly.
		ProtocolManager.instance.SendMessage(40001, null);
	}

	void _OnClickFirstRechargeBtn(GameObject go) 
	{
		Audio.PlayClickOk();
		// Clearing the flag first keeps the effect hidden when ShowShineShow runs later. The HUD
		// is collapsed by hiding the bar and pushing Bar_DisableMenu before the panel is shown.
		isFirstClickRecharge = false;
		_firstRechargeFx.SetActive(false);
		Facade.Instance.SendNotification("HIDE_TOWNUI_RIGHT_BAR");
		Facade.Instance.SendNotification("PUSH_TOWNUI_STATE", TownUIBase.State.Bar_DisableMenu);		
		Facade.Instance.SendNotification("SHOW_FIRSTRECHARGE_PANEL");
	}

	void _OnClickSevenDayActivityBtn(GameObject go)
	{
		Audio.PlayClickOk();
		Facade.Instance.SendNotification("HIDE_TOWNUI_RIGHT_BAR");
		Facade.Instance.SendNotification("SHOW_SEVENDAY_ACTIVITY_PANEL");
		// Here the state is pushed after the panel is shown, the reverse of the first recharge
		// order.
		Facade.Instance.SendNotification("PUSH_TOWNUI_STATE", TownUIBase.State.Top_Center_Bar);
	}

	protected override void _Dispose()
	{
		// Mirrors _Init so the managers stop calling into this UI. Removing a delegate that was
		// never added does nothing, so the gift removal needs no USE_RESOURCES check.
		base._Dispose();
		Pool.GetComponent<UIEventListener>(_firstRechargeBtn).onClick -= _OnClickFirstRechargeBtn;
		Pool.GetComponent<UIEventListener>(btnShowRightTownBar).onClick -= _OnClickRightTownBar;
		Pool.GetComponent<UIEventListener>(btnShowRightTownBar).onClick -= _OnClickRightTownBar;
		Pool.GetComponent<UIEventListener>(btnChat).onClick -= _OnClickChat;
		Pool.GetComponent<UIEventListener>(btnFlashCard).onClick -= _OnClickActivity;
		Pool.GetComponent<UIEventListener>(_btnSevenDayActivity).onClick -= _OnClickSevenDayActivityBtn;
		Pool.GetComponent<UIEventListener>(recommondHero).onClick -= _OnClickRecommondHero;
		Pool.GetComponent<UIEventListener>(_btnLimitedTime).onClick -= _OnClickLimitedTime;

		EventManager.RemoveListener<Action>(NewActivityManager.instance, "EVENT_UPDATE_NEW_ACTIVITY", _OnActivityUpdate);
		EventManager.RemoveListener<Action>(NewActivityManager.instance, "SEVEN_VIEW_TO_CHAT", _OnSevenActivityViewToChatView);
		EventManager.RemoveListener<Action>(QTEManager.Instance, "UPDATE_FLASHCARD_ICON", _OnFlashCardUpdate);
		EventManager.RemoveListener<Action>(PlayerManager.instance, "UPDATE_PLAYER", _ShowRecommondHero);
		EventManager.RemoveListener<Action>(PlayerManager.instance, "UPDATE_LIMITED_RED_POINT", _UpdateLimitedRedPoint);
		EventManager.RemoveListener<Action>(PlayerManager.instance, "UPDATE_PLAYER", _ShowLimitedTimeHero);

		if (downGift != null)
		{
			Pool.GetComponent<UIEventListener>(downGift).onClick -= _OnClickDownGift;
		}

		EventManager.RemoveListener<Action>(PlayerManager.instance, "SHOW_HIDE_MODULE", _DealHideModule);
		EventManager.RemoveListener<Action>(PlayerManager.instance, "UPDATE_SUPER_LOTTERY_RED_POINT", _OnSuperLotteryRedPointUpdate);
	}

	protected override void _UpdateSignShow()
	{
		showSignIn.gameObject.SetActive(SignInManager.instance.isOperate);
	}

	protected override void _UpdateState()
	{
		// Only the top of the stack counts. All three named states hide chat, Facebook bind, hero,
		// horn and the hide button, and only Bar_Menu_DisableTask keeps the right column. Any
		// other state leaves visibility as it was.
		if (_states.Count > 0)
		{
			switch (_states[_states.Count - 1])
			{
				case State.Bar_Menu_DisableTask:
					center.SetActive(true);
					hideButton.SetActive(false);
					goRight.SetActive(true);
					btnChat.gameObject.SetActive(false);
					btnBindFacebook.gameObject.SetActive(false);
					heroObject.gameObject.SetActive(false);
					horn.SetActive(false);
					break;
				case State.Bar_DisableMenu:
					center.SetActive(true);
					hideButton.SetActive(false);
					goRight.SetActive(false);
					btnChat.gameObject.SetActive(false);
					btnBindFacebook.gameObject.SetActive(false);
					heroObject.gameObject.SetActive(false);
					horn.SetActive(false);
					break;
				case State.Top_Center_Bar:
					center.SetActive(true);
					hideButton.SetActive(false);
					goRight.SetActive(false);
					btnChat.gameObject.SetActive(false);
					btnBindFacebook.gameObject.SetActive(false);
					heroObject.gameObject.SetActive(false);
					horn.SetActive(false);
					break;
				default:
					break;
			}
		}
		else
		{
			// Empty stack: restores the HUD from the saved snapshot. The horn comes back only when
			// no depth entries remain either.
			center.SetActive(true);
			hideButton.SetActive(true);
			goRight.SetActive(true);
			if (_depths.Count <= 0)
			{
				horn.SetActive(_bHornState);
			}
			btnChat.gameObject.SetActive(_bChatButtonState);
			btnBindFacebook.gameObject.SetActive(_bChatButtonState);
			heroObject.gameObject.SetActive(true);
		}

		if (_depths.Count > 0)
		{
			// Panel depth follows the top depth entry. For example, a base of 10 and a top entry
			// of 20 gives 10 + 20 - 5 = 25.
			_panel.depth = _baseDepth + _depths[_depths.Count - 1] - 5;
		}
		else
		{
			_panel.depth = _baseDepth;
		}

		// Gift status and button layout are refreshed after every state change.
		UpdateOtherInfo();
	}

	protected override void _afterUpdateUserInfo()
	{
		_ShowRecommondHero();
		UpdateOtherInfo();
	}

	void _OnClickActivity(GameObject go)
	{
		Facade.Instance.SendNotification("PUSH_TOWNUI_STATE", TownUIBase.State.Bar_DisableMenu);
		Facade.Instance.SendNotification("SHOW_HOLLY_SKILL_PANEL");
	}

	public void UpdateOtherInfo()
	{
		// Gift visibility is settled first so the layout sees its final active state.
		_UpdateDownloadGifStatus();
		UpdateIconPosition();
	}

	protected void _OnClickDownGift(GameObject go)
	{
		Audio.PlayClickOk ();
		Facade.Instance.SendNotification("SHOW_DOWN_GIFT_PANEL");
	}

	/// <summary>
	/// 更新"下载豪礼"按钮显示状态
	/// 只有玩家等级大于等于9级，并且未完成“下载豪礼”任务完成时，才显示按钮
	/// </summary>
	private void _UpdateDownloadGifStatus()
	{
		// The button starts hidden and stays hidden in USE_RESOURCES mode. Example: level 8 keeps
		// it hidden; level 9 with the task unfinished opens the panel once, then shows the button
		// on this and later calls.
		if (downGift != null)
		{
			downGift.gameObject.SetActive(false);
		}

		if (downGift == null || GameConfig.USE_RESOURCES)
			return;

		downGift.gameObject.SetActive(false);
		if (PlayerManager.instance.player.playerLevel < 9)
		{
			downGift.gameObject.SetActive(false);
		}
		else
		{
			if (TaskManager.instance.isDownGiftTaskDone)
			{
				downGift.gameObject.SetActive(false);
			}
			else
			{
				if (_firstInDownloadGift)
				{
					_OnClickDownGift(null);
					_firstInDownloadGift = false;
				}
				downGift.gameObject.SetActive(true);
			}
		}
	}

	private void _ForceToRename()
	{
		// Each flag is cleared before its notification is sent, so each prompt shows once. Both
		// prompts can fire in the same call.
		if (PlayerManager.instance.isNeedForceToModifyTeamName)
		{
			PlayerManager.instance.isNeedForceToModifyTeamName = false;
			Facade.Instance.SendNotification("SHOW_FORCE_MODIFYING_PLAYERNAME_PANEL");
		}
		if (PlayerManager.instance.isNeedForceToModifyGuildName)
		{
			PlayerManager.instance.isNeedForceToModifyGuildName = false;
			Facade.Instance.SendNotification("SHOW_MODIFYING_GUILD_NAME_PANEL");
		}
	}

	void _OnClickWeme(GameObject go)
	{
		Weme_AndroidSDKHelper.instance.OpenSDK();
	}

	void _DealHideModule()
	{
		// Only the first entry is read, and a value of 1 shows the flash card. An empty array
		// leaves the button as _Init set it, hidden.
		if (PlayerManager.instance.updateModuleArray.Length > 0)
		{
			btnFlashCard.gameObject.SetActive(PlayerManager.instance.updateModuleArray[0] == 1);
		}
	}

	//左侧界面按钮状态更新处理
	protected void _OnActivityUpdate()
	{
		// Both dots reflect whether anything can be claimed. The two calls after them can change
		// button visibility, and both run the layout again.
		activityShow.gameObject.SetActive(NewActivityManager.instance.IsAnyNewActivityCanClaim());
		sevenActivityShow.gameObject.SetActive(NewActivityManager.instance.IsAnySevenActivityCanClaim());
		ShowShineShow();
		showSevenAcvityIcon();
	}
	protected void _OnFlashCardUpdate()
	{
		// The dot shows when HasFashCard returns false.
		flashCardShow.gameObject.SetActive(!QTEManager.Instance.HasFashCard());
	}

	protected void _OnClickChat(GameObject go)
	{
		// The button stays hidden while the chat panel is open, and closeCallBack shows it again
		// on close. With the Weme SDK the button is restored at once, the SDK opens, and the
		// callback is never passed on.
		btnChat.gameObject.SetActive(false);
		Action closeCallBack = () => { btnChat.gameObject.SetActive(true); };

		if (GameConfig.instance.hasWemeSDK)
		{
			btnChat.gameObject.SetActive(true);
			Weme_AndroidSDKHelper.instance.OpenSDK();
		}
		else
		{
			Facade.Instance.SendNotification("HIDE_TOWNUI_RIGHT_BAR");
			Facade.Instance.SendNotification("SHOW_CHAT_PANEL", closeCallBack);
		}
	}

	protected void _OnSevenActivityViewToChatView()
	{
		// Null is passed because _OnClickChat never reads its argument.
		_OnClickChat(null);
	}

	public void _ShowChat()
	{
		_OnClickChat(gameObject);
	}

	public void ShowChat()
	{
		StartCoroutine(_ShowChatDelay());
	}

	IEnumerator _ShowChatDelay()
	{
		// Waits half a second before opening chat. Unity stops the coroutine if this GameObject is
		// deactivated first.
		yield return new WaitForSeconds(0.5f);
		_OnClickChat(gameObject);
	}
	public override void PushState(State state)
	{
		Log.Debug("--------push townui state--->" + state);
		// The snapshot is taken only for the first push, so nested pushes cannot overwrite it with
		// already hidden values. The Facebook bind prompt is hidden on every push.
		if(_states.Count <= 0)
		{
			_bChatButtonState = btnChat.gameObject.activeSelf;
			_bHornState = horn.activeSelf;
		}
		Facade.Instance.SendNotification("HIDE_FACEBOOK_BIND");

		base.PushState(state);
	}

	protected override IEnumerator _UpdateHotArea()
	{
		// Runs every second until the coroutine is stopped. The main dot shows if any one of the
		// three checks allows an action.
		while (true)
		{
			if(HeroManager.instance.CanOperate()
				|| TaskManager.instance.CanActivityOperate()
				|| TaskManager.instance.CanTaskOperate()) {
				mainShow.gameObject.SetActive(true);
			} else {
				mainShow.gameObject.SetActive(false);
			}
			_UpdateSignShow();

			// Once the limited hero flag is true it stays set without another query. Otherwise the
			// lottery manager is asked each tick and its answer is cached in the flag.
			if(GetDataOnce.login_limited_hero){
				limitedRedPoint.SetActive(true);
			}else{
				GetDataOnce.login_limited_hero = LotteryGoodsManager.Instance.IsLimitedFree(LotteryId.LimitedHero);
				limitedRedPoint.SetActive(GetDataOnce.login_limited_hero);
			}

			UpdateGrowthFundRedhot();
			yield return new WaitForSeconds(1);
		}
	}

	public void ShowNewPrivateChat(bool show)
	{
		objShowNewPrivateChat.SetActive(show);
	}

	public void ShowShineShow()
	{
		// The shine shows only when the activity list holds an entry with id 1000; List.Find
		// returns null when there is none.
		NewActivityManager.GoingActivity goind = NewActivityManager.instance.activityList.Find((NewActivityManager.GoingActivity h) => { return (h.id == 1000); });
		if (goind != null)
		{
			ShineShow.SetActive(true);
		}
		else
		{
			ShineShow.SetActive(false);
		}
		_firstRechargeFx.SetActive(isFirstClickRecharge);
		UpdateIconPosition();
	}

	public override void CheckBackToTown()
	{
		// Takes the same snapshot as PushState, then refreshes. BACK_MAIN_SCENE is dispatched only
		// with an empty stack, the camera in Town and no panels open.
		if(_states.Count <= 0)
		{
			_bChatButtonState = btnChat.gameObject.activeSelf;
			_bHornState = horn.activeSelf;
		}
		_UpdateState();
		if(_states.Count == 0 && CameraControl.instance.type == CameraData.Type.Town && Panel.allPanels.Count == 0)
		{
			EventManager.instance.DispatchEvent("BACK_MAIN_SCENE", "BACK_MAIN_SCENE");
		}
	}

	protected override void UpdateIconPosition()
	{	
		// Each active button, in fixed order, is placed one 90 unit step further along x from the
		// special activity button, and hidden ones leave no gap. Example: special at x = 100,
		// recharge hidden, recommend and seven-day shown: recommend goes to 190, seven-day to 280.
		// Y and z are copied from the special button.
		float space = 90;
		Vector3 local = btnSpecialActivity.gameObject.transform.localPosition;
		if (_firstRechargeBtn.gameObject.activeSelf)
		{
			local.x += space;
			_firstRechargeBtn.gameObject.transform.localPosition = local;
		}
		if (recommondHero.gameObject.activeSelf)
		{
			local.x += space;
			recommondHero.gameObject.transform.localPosition = local;
		}
		if (btnSuperLottery != null && btnSuperLottery.gameObject.activeSelf)
		{
			local.x += space;
			btnSuperLottery.gameObject.transform.localPosition = local;
		}
		if (downGift != null && downGift.gameObject.activeSelf)
		{
			local.x += space;
			downGift.gameObject.transform.localPosition = local;
		}
		if (_btnSevenDayActivity.gameObject.activeSelf)
		{
			local.x += space;
			_btnSevenDayActivity.gameObject.transform.localPosition = local;
		}
		if (_btnLimitedTime.gameObject.activeSelf)
		{
			local.x += space;
			_btnLimitedTime.gameObject.transform.localPosition = local;
		}
		if (btnGrowthFund.gameObject.activeSelf)
		{
			local.x += space;
			btnGrowthFund.gameObject.transform.localPosition = local;
		}
	}

	private void _OnClickSuperLotteryBtn(GameObject go) {
		Audio.PlayClickOk ();
		Facade.Instance.SendNotification ("HIDE_TOWNUI_RIGHT_BAR");
		ProtocolManager.Send (37000, null);
	}

	private void _OnSuperLotteryRedPointUpdate() {
	}

	private void showSevenAcvityIcon()
	{
		// Elapsed time since the server opened, compared with the seven-day finish time. Only a
		// strictly greater value hides the button; an equal value still shows it.
		int currTimeSeconds = TimeManager.instance.systemTime - TimeManager.instance.OpenServerTime;
		int finishTime = NewActivityManager.instance.GetSevenDayFinishTime();
		if (currTimeSeconds > finishTime)
		{
			_btnSevenDayActivity.gameObject.SetActive(false);
		}else{
			_btnSevenDayActivity.gameObject.SetActive(true);
		}
		UpdateIconPosition();
	}

	private void _ShowRecommondHero()
	{
		// The button shows only at player level 13 or above.
		bool isopen = PlayerManager.me.playerLevel >= 13;
		recommondHero.gameObject.SetActive(isopen);
		UpdateIconPosition();
	}

	private void _ShowLimitedTimeHero()
	{
		// Visibility comes from the time manager, while the red dot follows the cached login flag.
		if (TimeManager.instance.IsLimitedTimeHeroOpen()) 
		{
			_btnLimitedTime.gameObject.SetActive (true);
		} 
		else 
		{
			_btnLimitedTime.gameObject.SetActive (false);
		}
		limitedRedPoint.gameObject.SetActive (GetDataOnce.login_limited_hero);
		UpdateIconPosition();
	}
}
