/*
 * Owner transfer row with a transfer button, name, level and power labels, and a background
 * object.
 */
using UnityEngine;

public class Layout_GuildOwnerTransferItem : MonoBehaviour 
{
	public UIButton transfeBtn;
	public UILabel playerName;
	public UILabel playerLevel;
	public UILabel playerPower;
	public GameObject bg;	
}
