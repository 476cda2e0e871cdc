/*
 * Mercenary slot with a level label and an icon sprite.
 */
using UnityEngine;
using ClientServerCommon;

public class Layout_GuildMercenaryItem : MonoBehaviour 
{
	public UILabel level;
	public UISprite icon;	
}
