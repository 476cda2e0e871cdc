/*
 * Shows one announcement entry and jumps to the game feature it advertises. The mediator assigns
 * the entry, and the entry's setter adjusts the background sprite. The action button maps the
 * entry type to a navigation notification or module, with player-level checks on three types. The
 * back button returns the view to the pool.
 */
using UnityEngine;

using Basic.Managers;
using PureMVC.Patterns;

public class AnnouncementDescView : Panel {

	private Layout_AnnouncementDescView _mLayout;

	private Layout_AnnouncementDescView _layout {
		get {
			if (_mLayout == null) {
				_mLayout = GetComponent<Layout_AnnouncementDescView>();
			}
			return _mLayout;
		}
	}

	public UIButton back {
		get { return _layout.back; }
	}

	public UIButton goAction {
		get { return _layout.goAction; }
	}

	private AnnouncementTplItem _entity;

	public AnnouncementTplItem entity{
        get {
            return _entity;
        }
        set {
            _entity = value;
		// GetComponentsInChildren without arguments skips inactive children, so only active
		// sprites are checked.
		UISprite[] sprite = GetComponentsInChildren<UISprite>();
		for(int i=0; i<sprite.Length; i++){
			
			// Only a sprite named Background is swapped, and only for the one picture id tested
			// here; other entries leave that sprite unchanged.
			if(sprite[i].gameObject.name == "Background" && entity.pic_id == "notic_1" ){
				
				sprite[i].spriteName = "Notice_large";
			}

		}
        }

    }

	protected override void _Init() {
		
       
		// _Dispose removes these same two handlers from the same listeners.
		Pool.GetComponent<UIEventListener>(back).onClick += onClickreturnBack;
		Pool.GetComponent<UIEventListener>(goAction).onClick += ClickBtn;


	}

	protected override void _Dispose() {
		Pool.GetComponent<UIEventListener>(back).onClick -= onClickreturnBack;
		Pool.GetComponent<UIEventListener>(goAction).onClick -= ClickBtn;
	}


	private void onClickreturnBack(GameObject go){

		Pool.Recycle(gameObject);

		Audio.PlayClickReturn();
		
	}

	private void ClickBtn(GameObject go){
		// The level checks inside return only from _JumpToModule, so the OK sound still plays when
		// a hint appears instead of a jump.
		_JumpToModule(entity);
		Audio.PlayClickOk();
	}

	private void _JumpToModule(AnnouncementTplItem entity){
		switch(entity.type){
            case AnnouncementType.FREEHERO://1.途径免费英雄

				Facade.Instance.SendNotification("SHOW_HERO_PANEL");//跳转英雄召唤

                break;
            case AnnouncementType.FIREBATTLE://2.途径
            	
				// Example: at player level 9 with a threshold of 10, the hint is shown with 10 and
				// no panel opens.
				if (PlayerManager.me.playerLevel < PlayerManager.instance.showActivityBattleLevel) {
                    Hint.Show(OTManager.Get("Announcement_open_limit", PlayerManager.instance.showActivityBattleLevel.ToString()));
                    return;
                }
            	Facade.Instance.SendNotification("SHOW_ACTIVITY_BATTLE_PANEL");//跳转途径界面

                break;
            case AnnouncementType.MONEYSHOP://3.进入钻石商店
				Facade.Instance.SendNotification("SHOW_DIAMONDSHOP");//跳转钻石商店

                break;
            case AnnouncementType.FREELOTTERY://4.进行免费招募

                // The flag is set before SHOW_LOTTERY goes out, so it is already in place when
                // that notification is handled.
                PlayerManager.instance.lotteryTag = true;
                Facade.Instance.SendNotification("SHOW_LOTTERY");
				
                break;
            case AnnouncementType.ONLINEARENA://5.进入高端玩法
            	if (PlayerManager.me.playerLevel < PlayerManager.instance.showPvPLevel) {
                    Hint.Show(OTManager.Get("Announcement_open_limit", PlayerManager.instance.showPvPLevel.ToString()));
                    return;
                }
                Facade.Instance.SendNotification("SHOW_PVP_PANEL");//跳转决斗界面
                break;
            case AnnouncementType.GUILD://6.进入军团
            	if (PlayerManager.me.playerLevel < PlayerManager.instance.showGuildLevel) {
                    Hint.Show(OTManager.Get("Announcement_open_limit", PlayerManager.instance.showGuildLevel.ToString()));
                    return;
                }
                // The guild target is opened by adding a module rather than by sending a
                // notification.
                ModuleManager.instance.AddAdditionalModule(typeof(GuildModule));//跳转军团

                break;
            default:
               
               break;
        }
	} 



}
