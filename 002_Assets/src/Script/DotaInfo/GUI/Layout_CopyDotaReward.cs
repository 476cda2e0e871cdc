/*
 * Reward panel for a finished copy. It holds star and victory sprites, level, experience and coin
 * labels, hero and item phalanxes, again, next, data and expedition-next buttons, a countdown
 * label, a light object and parent list, and timing floats.
 */
using UnityEngine;
using System.Collections.Generic;
using ClientServerCommon;
using WoW;
using JaldeLio;

public class Layout_CopyDotaReward : Layout_Panel
{
	//星级
	public UISprite[] imgStars;
	/// <summary>
	/// Defaults to 0.2, but a value serialized in the Inspector replaces this initializer when the
	/// component loads.
	/// </summary>
	public float starShowInterval = 0.2f;
	//胜利 失败
	public UISprite imgVictory;
	
	public UILabel txtLv;
	public UILabel txtExp;
	public UILabel txtCoin;
	
	public Phalanx phalanxHero;
	public Phalanx phalanxItem;
	
	public UIButton btnAgain;
	public UIButton btnNext;
	public UIButton btnData;
	public UIButton btnExpeditionNext;
	
	public UILabel countDown;		//	倒计时
	
	public GameObject goLight;
	public List<GameObject> goParent;
	public float showInterval;
	public UISprite btnAgainSprite;//控制谱面主界面的 按钮
	
}
