/*
 * Popup that lists guild members for management and rebuilds the list from
 * GuildManager.instance.MemberData whenever that manager raises GUILD_UPDATE_MEMBERS.
 * UpdateContent copies each record and sorts the copies by office, then power, then name. It hands
 * them to pooled GuildMemberManageItem rows as type 2, so the office label shows. The close button
 * and the mask both send HIDE_MEMBER_MANAGER. The listeners added in _InitReference are removed in
 * _Dispose.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using AD.Utils;
using NetProtocol;
using Basic.Managers;

public class GuildMemberManagePanel :Panel {		
	private UILabel _txtVIPTitle;
    private UILabel _txtVIPLevel;
    private UILabel _txtlevel;
    private UILabel _txtName;
	private UILabel _txtFightValue;
    private UILabel _txtFight;
    private UILabel _txtRole;
    private UILabel _txtTitle;

	private UISprite _imgframe;
    private UISprite _imglevelbg;
    private UISprite _imgIcon;
	private UISprite _imgNameBg;

	private UIButton _btnClose;
	private PhalanxBox _phalanxBox;

	private GuildProxy _proxy;

	protected override void _PreStart(){
		isPopup = true;
		hasMask = true;
	}
	
	protected override void _Init(){
		_InitReference();
	}

	private void _InitReference(){
		UILabel[] _txts = base.GetComponentsInChildren<UILabel>(true);
       _txtVIPTitle = UIUtil.GetComponentByName<UILabel>(_txts, "txtVIPTitle");
        _txtVIPLevel = UIUtil.GetComponentByName<UILabel>(_txts, "txtVIPLevel");
        _txtlevel = UIUtil.GetComponentByName<UILabel>(_txts, "txtlevel");
        _txtName = UIUtil.GetComponentByName<UILabel>(_txts, "txtName");
		_txtFightValue = UIUtil.GetComponentByName<UILabel>(_txts, "txtFightValue");
        _txtFight = UIUtil.GetComponentByName<UILabel>(_txts, "txtFight");
        _txtRole = UIUtil.GetComponentByName<UILabel>(_txts, "txtRole");
        _txtTitle = UIUtil.GetComponentByName<UILabel>(_txts, "txtTitle");

		UISprite[] _sprs = base.GetComponentsInChildren<UISprite>(true);
		_imgframe = UIUtil.GetComponentByName<UISprite>(_sprs, "imgframe");
		_imglevelbg = UIUtil.GetComponentByName<UISprite>(_sprs, "imglevelbg");
		_imgIcon = UIUtil.GetComponentByName<UISprite>(_sprs, "imgIcon");
		_imgNameBg = UIUtil.GetComponentByName<UISprite>(_sprs, "imgNameBg");

		_phalanxBox = UIUtil.GetChildByName<PhalanxBox>(base.gameObject, "List", true);

		_proxy = Facade.Instance.RetrieveProxy(GuildProxy.NAME) as GuildProxy;
		_btnClose = UIUtil.GetChildByName<UIButton>(base.gameObject,"btnClose",true);
		Pool.GetComponent<UIEventListener>(Mask).onClick += _OnMaskExit;
		Pool.GetComponent<UIEventListener>(_btnClose).onClick += _OnExit;
		Basic.Managers.EventManager.instance.AddEventListener(GuildManager.instance, "GUILD_UPDATE_MEMBERS", _OnUpdateMembers, false, false);

		// Fills the list once at init; every later fill comes from the event.
		UpdateContent();
	}

	/// <summary>
	/// The event arguments are ignored; the list is rebuilt from the manager's current data.
	/// </summary>
	private void _OnUpdateMembers(params object[] args){
		UpdateContent();
	}

	private void _OnExit(GameObject go){
		Facade.Instance.SendNotification( "HIDE_MEMBER_MANAGER");
	}
	
	private void _OnMaskExit(GameObject go){
		Audio.PlayClickOk();
		Facade.Instance.SendNotification( "HIDE_MEMBER_MANAGER");
	}

	protected override void _Dispose(){
		base._Dispose();
   		Pool.GetComponent<UIEventListener>(Mask).onClick -= _OnMaskExit;
   		Pool.GetComponent<UIEventListener>(_btnClose).onClick -= _OnExit;
		Basic.Managers.EventManager.instance.RemoveEventListener(GuildManager.instance, "GUILD_UPDATE_MEMBERS", _OnUpdateMembers);
	}
	
	public void UpdateContent(){
		Log.Debug("Update member");

		List<Get_guild_memberDown> _tUpdateContentList = new List<Get_guild_memberDown>();
		// A null or empty member list leaves the working list empty, so the box is reset to zero
		// rows.
		if (GuildManager.instance.MemberData != null && GuildManager.instance.MemberData.Count > 0){
			Log.Debug ("------------------------------------------- " + GuildManager.instance.MemberData.Count);
			foreach (var item in GuildManager.instance.MemberData) {
				// The sort works on copies, so the manager's own list keeps its order.
				_tUpdateContentList.Add(new Get_guild_memberDown(){office = item.office,player_id = item.player_id,player_name = item.player_name,
					player_lv = item.player_lv,player_power = item.player_power,player_icon = item.player_icon,player_vip = item.player_vip,
					player_frame = item.player_frame,guild_active = item.guild_active,last_login_time = item.last_login_time});
			}

			// 排序（职位排在最前面，然后是战斗力排序，最后为姓名的拼音排序从a-z）
			_tUpdateContentList.Sort((Get_guild_memberDown a, Get_guild_memberDown b) => { return _CompareTo(a, b); });

		}else{
			Log.Debug("GuildManager.instance.MemberData is Null");
		}

		// The loop reads the sorted list by box index, which relies on the box holding exactly the
		// count it was reset to.
		_phalanxBox.Reset(_tUpdateContentList.Count, 1, _tUpdateContentList.Count);
		Log.Debug("Member Count: " + _tUpdateContentList.Count);
		for (int i = 0; i < _phalanxBox.items.Count; i++) {
			GuildMemberManageItem item = Pool.GetComponent<GuildMemberManageItem>(_phalanxBox.Get(i));
			Get_guild_memberDown newPlayerData = _tUpdateContentList[i];
			item.UpdateContent(newPlayerData, 2);
		}
	}

	/// <summary>
	/// 排序方法，按照（职位排在最前面，然后是战斗力排序，最后为姓名的拼音排序从a-z）
	/// </summary>
	private int _CompareTo(Get_guild_memberDown a, Get_guild_memberDown b){
		// Lower office values come first. Within one office, power is compared negated so higher
		// power sorts first, and equal power falls back to string.CompareTo on the names, which is
		// culture-sensitive. For example, offices 1 and 2 put 1 first, and two office-1 members
		// with power 500 and 800 come out as 800 then 500.
		if (a.office != b.office) {
			return a.office.CompareTo(b.office);
		} else {
			if (a.player_power != b.player_power) {
				return (-a.player_power).CompareTo(-b.player_power);
			} else {
				return a.player_name.CompareTo(b.player_name);
			}
		}
	}
}
