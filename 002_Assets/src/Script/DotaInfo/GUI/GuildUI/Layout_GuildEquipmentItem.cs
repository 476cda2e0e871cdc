/*
 * Pairs an icon sprite with an Int32 equipment value and declares no methods.
 */
using UnityEngine;
using System;
using ClientServerCommon;

public class Layout_GuildEquipmentItem : MonoBehaviour 
{
	public UISprite icon;
	
	public Int32 equipment;
	
}
