/*
 * One guild list row: full, name, ID, member, power and notice labels, plus a button and its
 * label.
 */
using UnityEngine;
using WoW;

public class Layout_GuildListitem : MonoBehaviour 
{
	public UILabel guildFullLabel;
	public UILabel guildName;
	public UILabel guildIdLabel;
	public UILabel guildMember;
	public UIButton btn;
	public UILabel btnLabel;
	
	public UILabel power;
	public UILabel noticeLabel;//公会公告
}
