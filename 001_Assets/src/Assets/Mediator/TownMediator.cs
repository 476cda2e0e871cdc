/*
 * Connects PureMVC notifications to the town UI prefabs taken from Pool. OnRegister switches the
 * camera to the town view. Outside the simulator it also builds the town bar, hooks player updates
 * and starts at most one tutorial, chosen by the first condition that holds in a fixed priority
 * chain. HandleNotification refreshes the bar's info on every notification before acting on the
 * specific one: it shows or hides parts of the bar, or gets or recycles the right bar, gift panel
 * and bind panel. Each of these panels is cached in a field that is cleared when it is recycled.
 * OnRemove unhooks the player listener.
 */
using UnityEngine;
using System.Collections;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Holoville.HOTween;
using System.Collections.Generic;

public class TownMediator : Mediator
{
	/// <summary>
	/// new hides the base Mediator's NAME; TownModule removes the mediator by this string.
	/// </summary>
	public static new string NAME = "TownMediator";
	/// <summary>
	/// Stays null in the simulator because OnRegister returns before creating it, which is why most
	/// handlers check it.
	/// </summary>
	private TownUI _UI;
	private TownRightBar _rightBar;
	private DownGiftPanel _DownloadGiftPanel;
	private FacebookBind _facebookBind;

	public TownMediator () : base (NAME)
	{
	}

	#region IMediator implementation
	public override void OnRegister ()
	{
		CameraControl.instance.Change (CameraData.Type.Townui);
		if (GameConfig.ISSIMULATOR == true) {
			// Returning here leaves _UI null and adds no player listener.
			return;
		}
		_UI = Pool.GetUI<TownUI> ("GUI_TownUIBar", true);
		_UI.UpdateContent ();
		_UI.UpdatePs ();
		// Each player update refreshes the bar's content and Ps; OnRemove removes this same
		// delegate.
		EventManager.AddListener<System.Action> (PlayerManager.instance, "UPDATE_PLAYER", _OnPlayerUpdate);
		// Because this is an else-if chain, only the first matching tutorial is sent per
		// registration, so the order is the priority. For example, a player who has passed Guide_4
		// but not Guide_5 gets Guide_5 even when later conditions also hold.
		if (!GuideModule.IsToturialPassed(ToturialType.Guide_4)) {
			// Here the body is an object[] of the guide and 1; several later branches send the
			// bare ToturialType instead.
			SendNotification ("SHOW_TOTURIAL", new object[]{ToturialType.Guide_4, 1});
		}else if (!GuideModule.IsToturialPassed(ToturialType.Guide_5)) {
			SendNotification ("SHOW_TOTURIAL", new object[]{ToturialType.Guide_5, 1});
		}else if (!GuideModule.IsToturialPassed(ToturialType.Guide_6)) {
			SendNotification ("SHOW_TOTURIAL", new object[]{ToturialType.Guide_6, 1});
		}else if (GuideModule.IsToturialPassed (ToturialType.Guide_16) && !GuideModule.IsToturialPassed(ToturialType.Guide_11)) {
			SendNotification ("SHOW_TOTURIAL", new object[]{ToturialType.Guide_11, 1});
		} else if (!GuideModule.IsToturialPassed (ToturialType.Guide_10) && PlayerManager.me.playerLevel >= 7) {
			SendNotification ("SHOW_TOTURIAL", new object[]{ToturialType.Guide_10, 1});
		} else if (!GuideModule.IsToturialPassed (ToturialType.Guide_20) && PlayerManager.me.playerLevel >= 12) {
			SendNotification ("SHOW_TOTURIAL", ToturialType.Guide_20);
		} else if (!GuideModule.IsToturialPassed (ToturialType.Guide_28) && PlayerManager.me.playerLevel >= PlayerManager.instance.showShopLevel) {
			// The camera is dragged to an edge or the center before the tutorial notice; the
			// Guide_29 branch sends first and drags afterwards.
			CameraControl.instance.dragger.AutoDrag (DragAlign.Left);//左边开启数据
			SendNotification ("SHOW_TOTURIAL", ToturialType.Guide_28);
		} else if (!GuideModule.IsToturialPassed (ToturialType.Guide_25) && PlayerManager.me.playerLevel >= PlayerManager.instance.showEnchantingLevel) {
			CameraControl.instance.dragger.AutoDrag (DragAlign.Right);//右边开启数据
			SendNotification ("SHOW_TOTURIAL", ToturialType.Guide_25);
		} else if (!GuideModule.IsToturialPassed (ToturialType.Guide_24) && PlayerManager.me.playerLevel >= PlayerManager.instance.showActivityBattleLevel) {
			CameraControl.instance.dragger.AutoDrag (DragAlign.Center);//Center开启数据
			SendNotification ("SHOW_TOTURIAL", ToturialType.Guide_24);
		} else if (!GuideModule.IsToturialPassed (ToturialType.Guide_26) && PlayerManager.me.playerLevel >= PlayerManager.instance.showExpeditionLevel) {
			CameraControl.instance.dragger.AutoDrag (DragAlign.Right);//右边开启数据
			SendNotification ("SHOW_TOTURIAL", ToturialType.Guide_26);
		} else if (!GuideModule.IsToturialPassed (ToturialType.Guide_27) && PlayerManager.me.playerLevel >= PlayerManager.instance.showGuildLevel) {
			CameraControl.instance.dragger.AutoDrag (DragAlign.Center);
			SendNotification ("SHOW_TOTURIAL", ToturialType.Guide_27);
		} else if (!GuideModule.IsToturialPassed (ToturialType.Guide_29) && PlayerManager.me.playerLevel >= PlayerManager.instance.showGuildExpeditionLevel) {
			SendNotification ("SHOW_TOTURIAL", ToturialType.Guide_29);
			CameraControl.instance.dragger.AutoDrag (DragAlign.Center);//中间开启数据
		} else if (!GuideModule.IsToturialPassed (ToturialType.Guide_33) && TaskManager.instance.IsFinishedTaskById(7000)) {
			SendNotification ("SHOW_TOTURIAL", ToturialType.Guide_33);
		} else if (!GuideModule.IsToturialPassed (ToturialType.Guide_34) && TaskManager.instance.IsFinishedTaskById(7002)) {
			SendNotification ("SHOW_TOTURIAL", ToturialType.Guide_34);
		} else if (!GuideModule.IsToturialPassed (ToturialType.Guide_38) && TaskManager.instance.IsFinishedTaskById(7001)) {
			SendNotification ("SHOW_TOTURIAL", ToturialType.Guide_38);
		} else if (!GuideModule.IsToturialPassed (ToturialType.Guide_36) && TaskManager.instance.IsFinishedTaskById(7003)) {
			SendNotification ("SHOW_TOTURIAL", ToturialType.Guide_36);
        } else if (!GuideModule.IsToturialPassed(ToturialType.Guide_37) && TaskManager.instance.IsFinishedTaskById(1305)) {
            SendNotification("SHOW_TOTURIAL", ToturialType.Guide_37);
        }else if (!GuideModule.IsToturialPassed(ToturialType.Guide_45) && TaskManager.instance.IsFinishedTaskById(1500) && BookManager.instance.IsTurnPassed(BookManager.instance.turns[12])){//1500是法老图的任务编号，宝石任务完成
            SendNotification("SHOW_TOTURIAL", ToturialType.Guide_45);
        }
        else if (!GuideModule.IsToturialPassed (ToturialType.Guide_8) && PlayerManager.me.playerLevel >= PlayerManager.instance.showPvPLevel && Panel.allPanels.Count == 0 && HeroManager.instance.GetTeamHeroIDs (2).Count == 0) {
			CameraControl.instance.dragger.AutoDrag (DragAlign.Left);
			SendNotification ("SHOW_TOTURIAL", new object[]{ToturialType.Guide_8, 1});
		} else if (!GuideModule.IsToturialPassed (ToturialType.Guide_53) && PlayerManager.me.playerLevel >= PlayerManager.instance.showTreasureLevel) {
			CameraControl.instance.dragger.AutoDrag (DragAlign.Right);//右边开启数据
			SendNotification ("SHOW_TOTURIAL", ToturialType.Guide_53);
		} else if (!GuideModule.IsToturialPassed (ToturialType.Guide_52) && PlayerManager.me.playerLevel >= PlayerManager.instance.showRecommandHero) {
			SendNotification ("SHOW_TOTURIAL", ToturialType.Guide_52);
		}else if (!GuideModule.IsToturialPassed (ToturialType.Guide_12)) {
			HeroProxy _heroProxy = Facade.RetrieveProxy (HeroProxy.NAME) as HeroProxy;
			HeroProxy.FilterType _filter = HeroProxy.FilterType.All;
			if (_heroProxy.GetFilterCanCallHeroes (_filter).Count > 0) {
				SendNotification ("SHOW_TOTURIAL", new object[]{ToturialType.Guide_12, 1});
			}
		}
	}

	private void _OnPlayerUpdate ()
	{
		if (_UI != null) {
			_UI.UpdateContent ();
			_UI.UpdatePs ();
		} 
	}

	public override void OnRemove ()
	{
		EventManager.RemoveListener<System.Action> (PlayerManager.instance, "UPDATE_PLAYER", _OnPlayerUpdate);
	}

	/// <summary>
	/// Only names listed here reach HandleNotification, so a TownNotes constant left out is never
	/// handled here even if a case exists for it.
	/// </summary>
	public override IList<string> ListNotificationInterests ()
	{
		var notices = new List<string> ();
		notices.Add (TownNotes.PUSH_TOWNUI_STATE);
		notices.Add (TownNotes.POP_TOWNUI_STATE);
		notices.Add (TownNotes.SHOW_TOWNUI_RIGHT_BAR);
		notices.Add (TownNotes.HIDE_TOWNUI_RIGHT_BAR);
		notices.Add (TownNotes.UPDATE_SIGNINMONTH);
		notices.Add (TownNotes.SHOW_DOWN_GIFT_PANEL);
		notices.Add (TownNotes.HIDE_DOWN_GIFT_PANEL);
		notices.Add (TownNotes.UPDATE_TOWN_PLAYINFO);
		notices.Add (TownNotes.FACEBOOK_BIND);
		notices.Add (TownNotes.HIDE_FACEBOOK_BIND);
		notices.Add (TownNotes.SHOW_NEW_PRIVATE_CHAT_NOTIFICATION);
		notices.Add (TownNotes.SHOW_PRIVATE_CHAT);
        notices.Add(TownNotes.SHOW_TOP_CENTER);
        notices.Add(TownNotes.HIDE_TOP_CENTER);
        notices.Add(TownNotes.SHOW_TOP_RIGHT);
        notices.Add(TownNotes.HIDE_TOP_RIGHT);
        notices.Add(TownNotes.CHECK_BACK_TO_TOWN);
        notices.Add(TownNotes.CHECK_SHOW_GROWTH_FUND);
		return notices;
	}

	public override void HandleNotification (INotification notification)
	{
		// This runs before the switch for every notification, so handlers such as
		// HIDE_DOWN_GIFT_PANEL and UPDATE_TOWN_PLAYINFO refresh the info a second time.
		if (_UI != null) {
			_UI.UpdateInfo ();
		}
		switch (notification.Name) {
		case TownNotes.PUSH_TOWNUI_STATE:
			if (_UI != null) {
				// Re-activates a hidden bar so the pushed state is visible.
				if (!_UI.gameObject.activeSelf) {
					_UI.gameObject.SetActive (true);
				}
				_UI.PushState ((TownUIBase.State)notification.Body);
			}
			break;
		case TownNotes.POP_TOWNUI_STATE:
			if (_UI != null) {
				_UI.PopState ((TownUIBase.State)notification.Body);
			}
			break;
        case TownNotes.SHOW_TOP_CENTER:
            if (_UI != null)
            {
                if (!_UI.gameObject.activeSelf)
                {
                    _UI.gameObject.SetActive(true);
                }
                _UI.center.SetActive(true);
            }
            break;
        case TownNotes.HIDE_TOP_CENTER:
            if (_UI != null)
            {
                _UI.center.SetActive(false);
            }
            break;

        case TownNotes.SHOW_TOP_RIGHT:
            if (_UI != null)
            {
                _UI.goRight.SetActive(true);
            }
            break;
        case TownNotes.HIDE_TOP_RIGHT:
            if (_UI != null)
            {
                _UI.goRight.SetActive(false);
            }
            break;
		case TownNotes.SHOW_TOWNUI_RIGHT_BAR:
			// Fetched from Pool only once; repeated SHOW notices just reset the button enablement
			// from the current UI state.
			if (_rightBar == null) {
				_rightBar = Pool.GetUI ("GUI_TopRightBar").GetComponent<TownRightBar> ();
			}
			if (_rightBar != null && _UI != null) {
				_rightBar.SetBtnEnable (_UI.GetCurrentState ());
			}
			break;
		case TownNotes.HIDE_TOWNUI_RIGHT_BAR:
			if (_rightBar != null) {
				// Returned to Pool and the field cleared, so the next SHOW fetches a new instance.
				Pool.Recycle(_rightBar.gameObject);
				_rightBar = null;
			}
			break;
		case TownNotes.UPDATE_SIGNINMONTH:
			if (_UI != null) {
				_UI.UpdateSignMonth ();
			}
			break;
		case TownNotes.SHOW_DOWN_GIFT_PANEL:
			_DownloadGiftPanel = Pool.GetUI ("GUI_Moregift").GetComponent<DownGiftPanel> ();
			break;
		case TownNotes.HIDE_DOWN_GIFT_PANEL:
			if (_DownloadGiftPanel != null) {
				Pool.Recycle(_DownloadGiftPanel.gameObject);
				_DownloadGiftPanel = null;
			}
			// After the gift panel closes, the player info is refreshed as well as the general
			// info.
			if (_UI != null) {
				_UI.UpdateInfo ();
				_UI.UpdatePlayerInfo ();
			}
			break;
		case TownNotes.UPDATE_TOWN_PLAYINFO:
			if (_UI != null) {
				_UI.UpdateInfo ();
			}
			break;
		case TownNotes.FACEBOOK_BIND:
			if (_facebookBind == null) {
				_facebookBind = Pool.GetUI<FacebookBind> ("GUI_BindFacebook");
			}
			break;
		case TownNotes.HIDE_FACEBOOK_BIND:
			if (_facebookBind != null) {
				Pool.Recycle(_facebookBind.gameObject);
				_facebookBind = null;
			}
			break;
		case TownNotes.SHOW_NEW_PRIVATE_CHAT_NOTIFICATION:
			if (_UI != null) {
				// The body is cast to bool, so senders must pass a bool.
				bool isOn = (bool)notification.Body;
				_UI.ShowNewPrivateChat (isOn);
			}
			break;
		case TownNotes.SHOW_PRIVATE_CHAT:
			if (_UI != null) {
				_UI.ShowChat ();
			}
			break;
        case TownNotes.CHECK_BACK_TO_TOWN:
            _UI.CheckBackToTown();
            break;
        case TownNotes.CHECK_SHOW_GROWTH_FUND://检测增加活动成长基金
            _UI.CheckShowGrowthFund();
            break;
		}
	}

	#endregion
}
