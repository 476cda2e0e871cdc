/*
 * Guild member window that switches between the member list and the applicant list. It requests
 * each list through PureMVC notifications and redraws when GuildManager raises the matching event.
 * The request methods set _isShowMemberList. The reply handlers OnUpdateMember and
 * OnUpdateAppliedMember fill the shared content box with GuildMemberItem rows, update the title
 * and toggle label, and restore the scroll position captured in Awake. The window also shows the
 * auto-agree mode and sends toggle and refuse-all requests; listeners added in _Init are removed
 * in _Dispose.
 */
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Basic.Managers;
using AD.Utils;
using NetProtocol;

public class GuildMemberPanel :Panel {
	private const string memberStr = "成员列表";
	private const string applyStr = "申请列表";
	
	private Layout_GuildMemberPanel _mLayout;

	private bool _memberAndApplyBtnState = true;  //为true时显示成员列表按钮，为false时显示申请列表按钮
	/// <summary>
	/// Set by the request methods before the reply arrives. OnUpdateAppliedMember redraws the list
	/// only while this is false.
	/// </summary>
	private bool _isShowMemberList = true;

	private Vector3 vecScrollView;
	private Vector2 vecClipping;

	/// <summary>
	/// Fetched once and cached, so the widget properties below already work in Awake.
	/// </summary>
	private Layout_GuildMemberPanel _layout{
		get{
			if(_mLayout == null){
				_mLayout = GetComponent<Layout_GuildMemberPanel>();
			}
			return _mLayout;
		}
	}

	public UILabel title{ get { return _layout.title; } }
	public UILabel autoAgreeBtnLabel{ get { return _layout.autoAgreeBtnLabel; } }

	public UIButton applyModeBtn{ get { return _layout.applyModeBtn; } }
	public UIButton refuseAllBtn{ get { return _layout.refuseAllBtn; } }
	public GameObject goHoloForAutoAgreeBtn{ get { return _layout.goHoloForAutoAgreeBtn; } }
	public UIButton memberAndApplyBtn{ get { return _layout.memberAndApplyBtn; } }
	public UILabel memberAndApplyLabel{ get { return _layout.memberAndApplyLabel; } }

	public UIButton closeBtn{ get { return _layout.closeBtn; } }
	public PhalanxBox content{ get { return _layout.content; } }
	public UILabel officeTitle { get { return _layout.officeTitle;}}

	public UISprite appliedFlagSprite { get { return _layout.appliedFlagSprite; } }

	public UIScrollView scrollView { get { return _layout.scrollView; } }
	public UIPanel panelScrollView { get { return _layout.panelScrollView; } }

	protected void Awake(){
		base.Awake();//先调用基类的Awake吧，得保证基类的Awake不出问题啊。

		// Captured once so that each list redraw can snap the scroll view back to its starting
		// position and clip offset.
		vecScrollView = scrollView.transform.localPosition;
		vecClipping = panelScrollView.clipOffset;
	}

	protected override void _Init(){
		
		//添加UI的事件：
		Basic.Managers.EventManager.instance.AddEventListener(GuildManager.instance, "GUILD_APPLIED_MEMEBER_DATA", OnUpdateAppliedMember, false, false);
		Basic.Managers.EventManager.instance.AddEventListener(GuildManager.instance, "GUILD_UPDATE_MEMBERS",OnUpdateMember, false, false);
		Basic.Managers.EventManager.instance.AddEventListener(GuildManager.instance, "GUILD_GET_APPLY_MODE_DOWN", _OnGuildApplyModeUpdated, false, false);

		_AddButtonEvents();		
		memberAndApplyBtn.gameObject.SetActive(false);
		_UpdateAgreeMode();
		
		// The hint object shows only when the player's office value is at most 2 and applyStep is
		// below 2. The same test runs again on every applicant update.
		if (GuildManager.instance.oneselfData.office <= 2 && GuildManager.instance.applyStep < 2) {
			goHoloForAutoAgreeBtn.SetActive(true);
		} else {
			goHoloForAutoAgreeBtn.SetActive(false);
		}
	}

	protected override void _Opened(){
		base._Opened();
	}

	private void UpdateGuildMemberPanel(){
		OnUpdateAppliedMember();
		OnUpdateMember();
		_OnGuildApplyModeUpdated();
	}
	
	/// <summary>
	/// These public entry points only send the request. The list redraws when the matching
	/// GuildManager event fires.
	/// </summary>
	public void UpdateGuildMemberList(){
		_OnClickMember();
	}
	
	public void UpdateGuildApplierList(){
		_OnClickAppally();
	}
	
	protected override void _Dispose(){
		Basic.Managers.EventManager.instance.RemoveEventListener(GuildManager.instance, "GUILD_APPLIED_MEMEBER_DATA", OnUpdateAppliedMember);
		Basic.Managers.EventManager.instance.RemoveEventListener(GuildManager.instance, "GUILD_UPDATE_MEMBERS", OnUpdateMember);
		Basic.Managers.EventManager.instance.RemoveEventListener(GuildManager.instance, "GUILD_GET_APPLY_MODE_DOWN", _OnGuildApplyModeUpdated);

		_RemoveButtonEvents();
	}
	
	private void _OnClosePanel(GameObject go){
		Audio.PlayClickClose();
		ToClosePanel();
		//由公会成员面板隐藏，回到公会页面进行刷新公会管理
		Facade.Instance.SendNotification("UPDATE_GUILD_MANAGER_LIST");
	}
	
	private void _UpdateAgreeMode() {
		// An agreeMode of 1 shows the on text; any other value shows the off text.
		if (GuildManager.instance.GuildData.agreeMode == 1) {
			autoAgreeBtnLabel.text = OTManager.Get("guild_on");
		} else {
			autoAgreeBtnLabel.text = OTManager.Get("guild_off");
		}
	}
	
	private void _OnClickMemberAndApplyBtn(GameObject go){
		Audio.PlayClickOk();
		// The state is true after a member-list redraw, so a click then requests applicants. After
		// an applicant redraw it is false, and a click requests members.
		if (_memberAndApplyBtnState) {
			_OnClickAppally();
		} else {
			_OnClickMember();
		}
	}

	private void _OnGuildApplyModeUpdated(params object[] args){
		_UpdateAgreeMode();
	}

	private void _OnClickMember() {
		_isShowMemberList = true;
		Facade.Instance.SendNotification("GUILD_MEMEBERS", GuildManager.instance.GuildData.guild_id);
	}

	private void _OnClickRefuseAllBtn(GameObject go) {
		Audio.PlayClickOk();
		// Reuses the per-player refuse notification, with 0L in place of a player id.
		Facade.Instance.SendNotification("REFUSAL_GUILD_MEMBER", 0L);
	}

	private void _OnClickAppally() {
		_isShowMemberList = false;
		Facade.Instance.SendNotification("GET_APPLIED_MEMBER");
	}

	private void OnUpdateAppliedMember(params object[] args){
		// Expects args[0] to hold a List<object[]> of applicants. The flag sprite tracks whether
		// any applicants exist, even while the member list is on screen.
		List<object[]> dataList = args[0] as List<object[]>;	
		if (dataList.Count > 0) {
			appliedFlagSprite.gameObject.SetActive(true);
		} else {
			appliedFlagSprite.gameObject.SetActive(false);
		}

		//如果显示的是成员列表，则不应该根据此消息刷新，损耗多余性能
		if (!_isShowMemberList) { 
			scrollView.ResetPosition();
			_memberAndApplyBtnState = false;
			title.text = OTManager.Get("guild_applier_list_label");
			memberAndApplyLabel.text = OTManager.Get("guild_member_list_label");
			officeTitle.gameObject.SetActive(false);

			List<object[]> contentList = args[0] as List<object[]>;
			content.Reset(contentList.Count, 1, contentList.Count + 1);
			for (int i = 0; i < contentList.Count; i++) {
				// Each applicant array is passed on unchanged, with type 1.
				GuildMemberItem tTempItem = Pool.GetComponent<GuildMemberItem>(content.Get(i));
				object[] memberData = contentList[i];
				tTempItem.MemberInfo(memberData, 1);
			}

			scrollView.transform.localPosition = vecScrollView;
			panelScrollView.clipOffset = vecClipping;
		}

		if (GuildManager.instance.oneselfData.office <= 2 && GuildManager.instance.applyStep < 2) {
			goHoloForAutoAgreeBtn.SetActive(true);
		} else {
			goHoloForAutoAgreeBtn.SetActive(false);
		}
	}

	private void OnUpdateMember(params object[] args){
		Log.Debug("Update member");
		// Unlike the applicant handler, this redraw does not check _isShowMemberList.
		_memberAndApplyBtnState = true;
		title.text = OTManager.Get("guild_member_list_label");
		memberAndApplyLabel.text = OTManager.Get("guild_applier_list_label");
		officeTitle.gameObject.SetActive(true);

		// Rows follow GuildManager.instance.MemberData in its stored order, with none of the
		// sorting the manage panel applies.
		content.Reset(GuildManager.instance.MemberData.Count, 1, GuildManager.instance.MemberData.Count + 1);
		Log.Debug("Member Count: " + GuildManager.instance.MemberData.Count);
		for (int i = 0; i < content.items.Count; i++) {
			GuildMemberItem item = content.Get(i).GetComponent<GuildMemberItem>();
			Get_guild_memberDown newPlayerData = GuildManager.instance.MemberData[i];
			item.MemberInfo(newPlayerData, 2);
		}

		scrollView.transform.localPosition = vecScrollView;
		panelScrollView.clipOffset = vecClipping;
	}
	
	/// <summary>
	/// 改变公会自动加入状态按键响应
	/// </summary>
	private void _OnClickApplyModeBtn(GameObject go) {
		// The hint is hidden on any tap, even when the player lacks the right to change the mode.
		goHoloForAutoAgreeBtn.SetActive(false);
		if (GuildManager.instance.oneselfData.office <= 2){
			Audio.PlayClickOk();
			// Toggles the mode: a current mode of 1 sends 2, and any other mode sends 1. The label
			// changes only when GUILD_GET_APPLY_MODE_DOWN arrives.
			Facade.Instance.SendNotification("SET_GUILD_APPLY_MODE", (byte)((GuildManager.instance.GuildData.agreeMode == 1) ? (byte)2 : (byte)1));
		} else {
			Hint.Show(OTManager.Get("guild_lack_of_right"));
		}
	}	

	private void _AddButtonEvents(){
		Pool.GetComponent<UIEventListener>(closeBtn).onClick += _OnClosePanel;
		Pool.GetComponent<UIEventListener>(applyModeBtn).onClick += _OnClickApplyModeBtn;
		Pool.GetComponent<UIEventListener>(refuseAllBtn).onClick += _OnClickRefuseAllBtn;
	}
	
	private void _RemoveButtonEvents(){
		Pool.GetComponent<UIEventListener>(closeBtn).onClick -= _OnClosePanel;
		Pool.GetComponent<UIEventListener>(applyModeBtn).onClick -= _OnClickApplyModeBtn;
		Pool.GetComponent<UIEventListener>(refuseAllBtn).onClick -= _OnClickRefuseAllBtn;
	}
}
