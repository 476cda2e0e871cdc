/*
 * Draws one guild member row and turns taps on the row or its action buttons into PureMVC
 * notifications that carry the row's player id. UpdateContent fills the row either from a
 * Get_guild_memberDown record or from a positional object array, and its type argument decides
 * whether the office label is shown. Widget references are resolved once in Awake. playerId, _type
 * and _office keep the values from the last UpdateContent call, so later clicks act on them.
 */
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using NetProtocol;
using Basic.Managers;

public class GuildMemberManageItem :MonoBehaviour {
	

	private UILabel _txtVIPTitle;
	private UILabel _txtVIPLevel;
	private UILabel _txtlevel;
	private UILabel _txtName;
	private UILabel _txtFightValue;
	private UILabel _txtFight;
	private UILabel _txtRole;
	private UILabel _txtActiveContent;
	private UILabel _txtLoginTimeContent;

	private UISprite _imgframe;
	private UISprite _imglevelbg;
	private UISprite _imgIcon;
	private UISprite _imgNameBg;

	private GameObject _vipGameObject;

	/// <summary>
	/// Set only by the type 2 branches; for any other type it keeps its previous value.
	/// </summary>
	private GuildManager.GuildMemberOffice _office;
	private long playerId;
	private int _type;

	private void Awake(){
		_InitReference();

		Pool.GetComponent<UIEventListener>(base.gameObject).onClick += _Onclick;
	}
	
	private void _Onclick(GameObject go){		
		AD.Utils.Audio.PlayClickOk();

		// Sends the player id together with the list type from the last UpdateContent, packed as
		// two longs.
		Facade.Instance.SendNotification("GUILD_PLAYER_INFO", new long[] { playerId, _type });
	}

	private void _InitReference(){

		// Inactive children are searched too, so widgets under hidden objects are still found by
		// name.
		UILabel[] _txts = base.GetComponentsInChildren<UILabel>(true);
       _txtVIPTitle = UIUtil.GetComponentByName<UILabel>(_txts, "txtVIPTitle");
       _txtVIPLevel = UIUtil.GetComponentByName<UILabel>(_txts, "txtVIPLevel");
        _txtlevel = UIUtil.GetComponentByName<UILabel>(_txts, "txtlevel");
        _txtName = UIUtil.GetComponentByName<UILabel>(_txts, "txtName");
		_txtFightValue = UIUtil.GetComponentByName<UILabel>(_txts, "txtFightValue");
        _txtFight = UIUtil.GetComponentByName<UILabel>(_txts, "txtFight");
        _txtRole = UIUtil.GetComponentByName<UILabel>(_txts, "txtRole");
		_txtActiveContent = UIUtil.GetComponentByName<UILabel>(_txts, "txtActiveContent");
		_txtLoginTimeContent = UIUtil.GetComponentByName<UILabel>(_txts, "txtLoginTimeContent");

		UISprite[] _sprs = base.GetComponentsInChildren<UISprite>(true);
		_imgframe = UIUtil.GetComponentByName<UISprite>(_sprs, "imgframe");
		_imglevelbg = UIUtil.GetComponentByName<UISprite>(_sprs, "imglevelbg");
		_imgIcon = UIUtil.GetComponentByName<UISprite>(_sprs, "imgIcon");
		_imgNameBg = UIUtil.GetComponentByName<UISprite>(_sprs, "imgNameBg");

		_vipGameObject = UIUtil.GetChildByName<Transform>(base.gameObject, "VIPGameObject", true).gameObject;
	}

	public void OnDestroy(){
		Pool.GetComponent<UIEventListener>(base.gameObject).onClick -= _Onclick;
	}

	/// <summary>
	/// type:1-搜索列表显示；2-管理列表显示；3-成员列表显示
	/// </summary>
	public void UpdateContent(Get_guild_memberDown down, int type = 3){
		_type = type;
		playerId = down.player_id;
		_txtName.text = down.player_name;
		_txtlevel.text = down.player_lv.ToString();
		_txtFightValue.text = down.player_power.ToString();
		_imgIcon.spriteName = down.player_icon.ToString();
		GoodsEntity frameEntity = ItemManager.instance.GetGoodsEntity(down.player_frame);
		// An unknown frame id leaves the frame sprite empty instead of failing.
		_imgframe.spriteName = (frameEntity == null) ? string.Empty : frameEntity.icon;
		_txtActiveContent.text = down.guild_active.ToString();

		// VIP信息
		_vipGameObject.SetActive(0 != down.player_vip);
		// The level text is written even when VIP is 0 and its group is hidden.
		_txtVIPLevel.text = down.player_vip.ToString();
		// 最后在线时间   
		if (down.last_login_time <= 0) {// 玩家在线
			_txtLoginTimeContent.text = OTManager.Get("last_login_time_online");
		} else {			
			// Seconds since the last login are bucketed: under 3,600 shows whole minutes, under
			// 86,400 shows whole hours, and anything larger shows whole days. For example, 7,200
			// seconds gives 2 hours and 59 seconds gives 0 minutes.
			long statistics = TimeManager.instance.systemTime - down.last_login_time;			
			if (statistics < 3600L) {
				_txtLoginTimeContent.text = OTManager.Get("last_login_time_minute", (statistics / 60L).ToString());		
			} else if (statistics < 86400L) {
				_txtLoginTimeContent.text = OTManager.Get("last_login_time_hour", (statistics / 3600L).ToString());		
			} else {
				_txtLoginTimeContent.text = OTManager.Get("last_login_time_day", (statistics / 86400L).ToString());		
			}          
		}

		// Only type 2 shows the office label; types 1, 3 and any other value hide it.
		switch(type) {
			case 1:
				//搜索列表
				_txtRole.gameObject.SetActive(false);
				break;
			case 2:
				//管理列表
				_txtRole.gameObject.SetActive(true);
				_office = (GuildManager.GuildMemberOffice)down.office;
				// An office outside the three listed leaves the label text from the previous fill.
				switch(_office) {
					case GuildManager.GuildMemberOffice.GUILD_COMMON_MEMBER:
						_txtRole.text = OTManager.Get("guild_office_member");
						break;
					case GuildManager.GuildMemberOffice.GUILD_MANAGER:
						_txtRole.text = OTManager.Get("guild_office_manager");
						break;
					case GuildManager.GuildMemberOffice.GUILD_OWNER:
						_txtRole.text = OTManager.Get("guild_office_owner");
						break;
				}
				break;
			default:
				//成员列表
				_txtRole.gameObject.SetActive(false);
				break;
		}
	}

	/// <summary>
	/// A 10-element array is read from index 1 in this order: id, name, level, power, icon, VIP,
	/// frame id, activity, last login. An array of any other length supplies only id, name, level
	/// and power, read from index 0, and the remaining widgets keep what they showed before. The
	/// unboxing casts need the exact boxed types, such as long for the id and last login and int
	/// for VIP and frame.
	/// </summary>
	public void UpdateContent(object[] data, int type = 3){
		_type = type;
		if (data.Length == 10) {
			playerId = (long)data[1];
			_txtName.text = (string)data[2];
			_txtlevel.text = data[3].ToString();
			_txtFightValue.text = data[4].ToString();
			_imgIcon.spriteName = data[5].ToString();

			GoodsEntity frameEntity = ItemManager.instance.GetGoodsEntity((int)data[7]);
			_imgframe.spriteName = (frameEntity == null) ? string.Empty : frameEntity.icon;

			_txtActiveContent.text = data[8].ToString();
			// VIP信息
			if ((int)data[6] != 0) {
				_vipGameObject.SetActive(true);
				_txtVIPLevel.text = data[6].ToString();
			} else {// 0代表玩家没有VIP
				_vipGameObject.SetActive(false);
			}
			// 最后在线时间   
			if ((long)data[9] <= 0) {// 玩家在线
				_txtLoginTimeContent.text = OTManager.Get("last_login_time_online");
			} else {			
				// Uses the same minute, hour and day bucketing as the record overload.
				long taxes = TimeManager.instance.systemTime - (long)data[9];			
				if (taxes < 3600L) {
					_txtLoginTimeContent.text = OTManager.Get("last_login_time_minute", (taxes / 60L).ToString());		
				} else if (taxes < 86400L) {
					_txtLoginTimeContent.text = OTManager.Get("last_login_time_hour", (taxes / 3600L).ToString());		
				} else {
					_txtLoginTimeContent.text = OTManager.Get("last_login_time_day", (taxes / 86400L).ToString());		
				}				
			}
		} else {			
			playerId = (long)data[0];
			_txtName.text = (string)data[1];
			_txtlevel.text = data[2].ToString();
			_txtFightValue.text = data[3].ToString();
		}
	
		switch(type){
		case 1:
			//搜索列表
			_txtRole.gameObject.SetActive(false);
			break;
		case 2:
			//管理列表
			_txtRole.gameObject.SetActive(true);
        	_office = (GuildManager.GuildMemberOffice)(byte)data[0];
			switch(_office) {
				case GuildManager.GuildMemberOffice.GUILD_COMMON_MEMBER:
					_txtRole.text = OTManager.Get("guild_office_member");
					break;
				case GuildManager.GuildMemberOffice.GUILD_MANAGER:
					_txtRole.text = OTManager.Get("guild_office_manager");
					break;
				case GuildManager.GuildMemberOffice.GUILD_OWNER:
					_txtRole.text = OTManager.Get("guild_office_owner");
					break;
			}
			break;
		default:
			//成员列表
			_txtRole.gameObject.SetActive(false);
			break;
		}
	}

	public void OnClickDetermine(GameObject go){		
		_PlayClickBtnSound();
		// The notification carries only the player id captured in UpdateContent.
		Facade.Instance.SendNotification("ADD_GUILD_MEMBERS", playerId);
	}
	
	public void OnClickRefusal(GameObject go){
		_PlayClickBtnSound();
		Facade.Instance.SendNotification("REFUSAL_GUILD_MEMBER", playerId);
	}
	
	public void OnClickInquiry(GameObject go){		
	}
	
	public void OnClickRemoveBtn(GameObject go){
		_PlayClickBtnSound();
		Facade.Instance.SendNotification("DELETE_GUILD_MEMBERS", playerId);
	}		
	
	/// <summary>
	/// 设置管理员,如果已经达到了管理员的升级，进行后台提示处理
	/// </summary>
	private void _OnClickSetManager(GameObject go){
		// A current manager is demoted. Anyone else is promoted only while fewer than two managers
		// are listed; otherwise a hint is shown and no notification is sent.
		if (_office == GuildManager.GuildMemberOffice.GUILD_MANAGER) {
			_PlayClickBtnSound();
			Facade.Instance.SendNotification("CANCEL_GUILD_MANAGER", playerId);
		} else {
			if (GuildManager.instance.guildManagersData.Count < 2) {
				_PlayClickBtnSound();
				Facade.Instance.SendNotification("SET_GUILD_MANAGER", playerId);
			} else {
				Hint.Show(OTManager.Get("guild_manager_limit_str"));
			}
		}
	}

	private void _PlayClickBtnSound(){
		AD.Utils.Audio.PlayClickOk();
	}

}
