/*
 * Guild member list panel with a title, an auto-agree button label, apply-mode, refuse-all and
 * member/apply toggle buttons, a close button, a PhalanxBox content, an applied flag, and a scroll
 * view with its UIPanel.
 */
using UnityEngine;
using ClientServerCommon;

public class Layout_GuildMemberPanel : Layout_Panel 
{
	public UILabel title;
	public UILabel autoAgreeBtnLabel;
	public UIButton applyModeBtn;
	public UIButton refuseAllBtn;
	public GameObject goHoloForAutoAgreeBtn;
	public 		UIButton memberAndApplyBtn;
	public 		UILabel memberAndApplyLabel;
	
	public UIButton closeBtn;
	
	public PhalanxBox content;
	public UILabel officeTitle;
	
	public UISprite appliedFlagSprite;
	public UIScrollView scrollView;
	public UIPanel panelScrollView;
}
