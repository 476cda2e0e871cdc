/*
 * Enemy row in the guild fight view. It has three sliders with matching labels for health, power
 * and res, plus three ProgressAnimationPlayer fields. It also holds name and level labels, the
 * offeniveBtn button, a buff sprite, buff label and buff effect list, recovering and rejoin
 * indicators, content and unable-background objects, and two Animation references. It declares no
 * methods.
 */
using UnityEngine;
using System.Collections.Generic;
using ClientServerCommon;
public class Layout_GuildFightEnemyItem : MonoBehaviour 
{
	public UISlider healthFlag;
	public UISlider powerSlider;
	public UISlider resSlider;
			
	public UILabel labelHealth;
	public UILabel labelPower;
	public UILabel labelRes;
	public UILabel playerName;
	public UILabel level;
	public UIButton offeniveBtn;
	public UISprite bg;
	
	public UISprite spriteBuff;
	public UILabel labelBuff;
	public UISprite spriteIcon;
	
	public List<GameObject> buffEffects;
	public UILabel labelRecovering;
			
	public GameObject goPanel;
	public Animation bloodAnimation;
	public Animation fightAnimation;
	public GameObject goRejoin;
	
	public GameObject content;
	public GameObject bgWhenUnable;
	public ProgressAnimationPlayer hSlider;
	public ProgressAnimationPlayer pSlider;
	public ProgressAnimationPlayer rSlider;
}
