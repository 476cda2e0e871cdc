/*
 * One guild member row: details, determine and refuse buttons, name, level, power and office
 * labels, an icon, a VIP label and object, and two background sprites.
 */
using UnityEngine;

public class Layout_GuildMemberItem : MonoBehaviour 
{
	public UIButton detailsBtn;
	public UIButton determineBtn;
	public UIButton refuseBtn;
	
	public UILabel playerName;
	public UILabel playerLevel;
	public 		UILabel playerPower;

	public UILabel officeLabel;
	public UISprite playerIcon;
	
	public UILabel playerVipLabel;
	public GameObject vipGameObject;
	public UISprite bg;
	public UISprite bgBlue;
}
