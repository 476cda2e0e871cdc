using UnityEngine;
using ClientServerCommon;
using WoW;
using JaldeLio;
using JaldeLio.Table;

/// <summary>
/// Team copy reward panel: damage label, turn progress, coin and guild coin widgets, an item
/// PhalanxBox, next and data buttons, an add label and a process sprite.
/// </summary>
public class Layout_TeamCopyDotaReward : Layout_Panel {
	
	public UILabel txtDamage;
	public ProgressAnimationPlayer turnProcess;
	public UILabel txtCoin;
	public UILabel txtGuildCoin;
	public GameObject goGuildCoin;
	public PhalanxBox phxboxItem;
	public UIButton btnNext;
	public UIButton btnData;
	public UILabel txtAdd;
	public UISprite imgProcess;
	
}
