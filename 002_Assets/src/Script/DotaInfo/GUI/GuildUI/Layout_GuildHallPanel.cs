/*
 * Guild hall panel references. They include name, ID, member, winning, chairman and power labels,
 * an editor label and an input with its edit button and label, member and applier list buttons
 * with an applied flag sprite, a changeChirm button, and a rank label with its list button.
 */
using UnityEngine;

public class Layout_GuildHallPanel : Layout_Panel
{
	public UIButton btnClose;
	public UIButton btnWebClose;
	public UILabel guildName;
	public UILabel guildId;
	public UILabel guildMember;
	public UILabel winning;
	public UILabel chairman;
	public UILabel fightingPower;
	public UILabel editor;
	public UIButton editorBtn;
	public UIButton memberListBtn;
	public UIButton applierListBtn;
	public UISprite appliedFlagSprite;
	public UIButton changeChirm;
	public UILabel rankLabel;
	public UIButton rankListBtn;
	
	public UIInput inputEditor;
	public UIButton editBtn;
	public UILabel editBtnLabel;
}
