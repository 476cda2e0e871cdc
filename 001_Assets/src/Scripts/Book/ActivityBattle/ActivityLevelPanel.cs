/*
 * Level detail panel for one activity turn, built on BaseBattleLevelPanel, whose refresh calls the
 * overridden hooks here. InitConent sets _bookTurn before use. The wipe (sweep) controls stay
 * hidden until the current copy has at least 3 stars. Wipe counts are the entries left, capped at
 * MAX_WIPE_TIME. Fight checks stamina, then opens a formation module whose confirm sends
 * ENTER_ACTIVITY_FIGHT. Prediction turns show recommended heroes and the chapter's drop goods
 * instead of enemies and the base rewards.
 */
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Config;
using Basic.Managers;

public class ActivityLevelPanel : BaseBattleLevelPanel
{
	/// <summary>
	/// At 0, any player VIP level passes the single-wipe color check.
	/// </summary>
	public const int WIPE_VIP_LEVEL = 0; //vip等级0
	public const int WIPE_STAR_LEVEL = 3;//关卡三星
	public const int INIT_LEVEL = 2;
	public const int MAX_WIPE_TIME = 5; //最大扫荡次数
	/// <summary>
	/// The default is replaced in _Init and on each ten-wipe click by the first VIP template whose
	/// can_wipe_ten_times is 1; the template table must contain one.
	/// </summary>
	private int WIPE10_VIP_LEVEL = 4; //vip等级4

	private Layout_ActivityLevelPanel _mLayout;
	private Layout_ActivityLevelPanel _layout
	{
		get
		{
			if(_mLayout == null)
			{
				_mLayout = GetComponent<Layout_ActivityLevelPanel>();
			}
			return _mLayout;
		}
	}

	/// <summary>
	/// 单扫按钮
	/// </summary>
	public UIButton btnWipe { get { return _layout.btnWipe; } } 
	/// <summary>
	/// 10扫按钮
	/// </summary>
	public UIButton btnWipe10 { get { return _layout.btnWipe10; } } 
	/// <summary>
	/// 单扫kb图标
	/// </summary> 
	public UISprite spWipe { get { return _layout.spWipe; } } 
	/// <summary>
	/// 10扫kb图标
	/// </summary> 
	public UISprite spWipe10 { get { return _layout.spWipe10; } } 
	/// <summary>
	/// 扫荡关卡父节点
	/// </summary>
	public GameObject goWipeParent { get { return _layout.goWipeParent; } } 

	public GameObject goRemainWipeTimesParent { get { return _layout.goRemainWipeTimesParent; } }
	/// <summary>
	/// 关卡次数
	/// </summary> 
	public UILabel txtWipeCount { get { return _layout.txtWipeCount; } } 

	public UILabel txtRemainWipeTimes { get { return _layout.txtRemainWipeTimes; } }  
	/// <summary>
	/// 敌方
	/// </summary>
	private UILabel _txtEnemy { get { return UIUtil.GetChildByName<UILabel>(this.gameObject, "txtEnemy"); } }

	private ActivityData _down;
	private NetProtocol.ActiveTurn _turn;
	private int _star;
	protected override void _Init()
	{
		base._Init();
		Pool.GetComponent<UIEventListener>(btnWipe).onClick += _OnClickWipe;
		Pool.GetComponent<UIEventListener>(btnWipe10).onClick += _OnClickWipe10;

		spWipe.color = PlayerManager.me.playerVipLevel >= WIPE_VIP_LEVEL ? Color.white : Color.gray;
		WIPE10_VIP_LEVEL = System.Array.Find(TPLManager.instance.vipTplItems, item => item.can_wipe_ten_times == 1).vip_level;
		goWipeParent.SetActive(false);
		goRemainWipeTimesParent.SetActive(false);
		txtWipeCount.text = string.Empty;
		txtRemainWipeTimes.text = string.Empty;
	}

	/// <summary>
	/// Must run before any refresh, since every hook reads _bookTurn.
	/// </summary>
	public void InitConent(Config.BookTurn turn)
	{
		_bookTurn = turn;
	}

	protected override void _Dispose()
	{
		base._Dispose();
		
		Pool.GetComponent<UIEventListener>(btnWipe).onClick -= _OnClickWipe;
		Pool.GetComponent<UIEventListener>(btnWipe10).onClick -= _OnClickWipe10;
		_down = null;
	}

	protected override void _UpdateLevelPanel(bool playAudio = true)
	{
		base._UpdateLevelPanel(playAudio);
		_UpdateWipeStatus();
	}

	public void UpdateConent()
	{
		_UpdateWipeStatus();
	}

	protected override void _OnCloseClick(GameObject go)
	{
		PureMVC.Patterns.Facade.Instance.SendNotification("HIDE_ACTIVITY_LEVEL_PANEL");
	}

	/// <summary>
	/// _down and _turn are replaced only when a lookup returns non-null; otherwise they keep
	/// earlier values. Below WIPE_STAR_LEVEL it returns early and leaves the wipe UI as _Init set
	/// it, hidden.
	/// </summary>
	private void _UpdateWipeStatus()//刷新扫荡次数和状态
	{
		if (BookManager.instance.GetActivityData((int)_bookTurn.chapter.chapter.activityType) != null)
		{
			_down = BookManager.instance.GetActivityData((int)_bookTurn.chapter.chapter.activityType);
		}

		if (BookManager.instance.GetActiveTurn(_down, BookManager.instance.currentCopyID) != null)
		{
			_turn = BookManager.instance.GetActiveTurn(_down, BookManager.instance.currentCopyID);
		}
		_star = _turn != null ? _turn.star : 0;
		if (_star < WIPE_STAR_LEVEL)
		{	
			return;
		}
		goWipeParent.SetActive(false);
		if (_bookTurn.type == DotaType.Activity)
		{
			goWipeParent.SetActive(true);
			// Entries left for this turn; with no server data fightcount counts as 0.
			int remain = _bookTurn.turn.maxTimes - (_down != null ? _down.fightcount : 0);
			if (remain > 0)
			{
				goRemainWipeTimesParent.SetActive(true);
				txtRemainWipeTimes.text = ItemManager.instance.GetWipeGoodsNum().ToString();
			}
			else
			{
				goRemainWipeTimesParent.SetActive(false);
			}
				

			if (_down != null)
			{
				// The shown wipe count is the entries left, capped at 5, or 5 when none are left.
				// Examples: maxTimes 8, fightcount 2 gives 5; maxTimes 3, fightcount 1 gives 2;
				// fightcount 3 gives 0, which shows 5.
				txtWipeCount.text = OTManager.Get("copy_turn_wipped_times", System.Math.Min(remain == 0 ? MAX_WIPE_TIME : _bookTurn.turn.maxTimes - _down.fightcount, MAX_WIPE_TIME).ToString());
			}
			else
			{
				txtWipeCount.text = OTManager.Get("copy_turn_wipped_times", 5.ToString());
			}

			if (PlayerManager.me.playerVipLevel >= WIPE_VIP_LEVEL)
			{
				spWipe.color = Color.white;
			}
			else
			{
				spWipe.color = Color.gray;
			}
		}
	}

	protected override void FightDelegate()
	{
		PureMVC.Patterns.Facade.Instance.SendNotification("ENTER_ACTIVITY_FIGHT", _bookTurn);
	}

	/// <summary>
	/// Below the turn's vit cost it shows the stamina alert. Otherwise it opens the formation
	/// module with type 100 and the activity type; confirming there calls FightDelegate.
	/// </summary>
	protected override void _OnFightClick(GameObject go)
	{
		if (PlayerManager.me.playerPhysicalStrength < _bookTurn.turn.vit)
		{
			if (PlayerManager.me.playerPhysicalStrength < _bookTurn.turn.vit)
			{
				Pool.GetUI<Alert>("GUI_Alert", true).ShowPsNotEnough();
			}
			return;
		}
		ModuleManager.instance.AddAdditionalModule(typeof(FormationModule), new MutualFormation() { type = 100, id = (int)_bookTurn.chapter.chapter.activityType, onConfirm = FightDelegate});
	}

	/// <summary>
	/// Prediction turns show the first order0 entry flagged isBoss.
	/// </summary>
	protected override void _UpdateBoss(bool playAudio = true)
	{
		if (_bookTurn.type == DotaType.Prediction)
		{
			_UpdateBoss(_bookTurn.turn.order0.Find(item => item.isBoss), true);
		}
		else
		{
			base._UpdateBoss();
		}
	}
	
	/// <summary>
	/// Prediction turns list the chapter's recommended heroes, sized to that list. A hero id
	/// without a template leaves its slot unfilled; the grade and star widgets are hidden.
	/// </summary>
	protected override void _UpdateEnemies()
	{
		if (_bookTurn.type == DotaType.Prediction)
		{
			_txtEnemy.text = OTManager.Get("recommend_hero");
			List<int> _heroIds = _bookTurn.chapter.chapter.referHeros;
			enemyPhalanx.Reset(1, _heroIds.Count, _heroIds.Count);
			for (int i = 0; i < _heroIds.Count; i++)
			{
				HeroTplItem hero = HeroManager.instance.GetHeroTplItem(_heroIds[i]);
				if (null != hero)
				{
					HeroPhoto heroPhoto = Pool.GetComponent<HeroPhoto>(enemyPhalanx.items[i]);
					heroPhoto.UpdateContent(hero.icon.ToString());
					if (heroPhoto.txtGrade != null)
						heroPhoto.txtGrade.gameObject.SetActive(false);
					
					if (heroPhoto.phxStar != null)
						heroPhoto.phxStar.gameObject.SetActive(false);
				}
			}
		}
		else
		{
			_txtEnemy.text = OTManager.Get("enemies");
			base._UpdateEnemies();
		}
	}

	protected override void _UpdateRewards()
	{
		if (_bookTurn.type == DotaType.Prediction)
		{
			List<int> goodsIds = _bookTurn.chapter.chapter.dropGoods;

			// Filtering runs before Reset, so the phalanx is sized to the count after filtering.
			_FilterRewards(goodsIds);
			rewardPhalanx.Reset(1, goodsIds.Count, goodsIds.Count);
			for (int i = 0; i < goodsIds.Count; i++)
			{
				Pool.GetComponent<ImageIcon>(rewardPhalanx.items[i]).UpdateContent(goodsIds[i]);
			}
		}
		else
		{
			base._UpdateRewards();
		}
	}

	private void _OnClickWipe(GameObject go)
	{
		Audio.PlayClickOk();
		PureMVC.Patterns.Facade.Instance.SendNotification("WIPE_ACTIVITY_FIGHT", new object[] { _bookTurn, 1, 1});
	}

	/// <summary>
	/// Rechecks the VIP tier on each click. Past that check, Activity turns send the same capped
	/// count the label shows; this path reads _down.fightcount, so _down must be set.
	/// </summary>
	private void _OnClickWipe10(GameObject go)
	{
		Audio.PlayClickOk();
		WIPE10_VIP_LEVEL = System.Array.Find(TPLManager.instance.vipTplItems, item => item.can_wipe_ten_times == 1).vip_level;
		if (PlayerManager.me.playerVipLevel < WIPE10_VIP_LEVEL)
		{
			Pool.GetUI<Alert>("GUI_Alert").ShowDiamondNotEnough(OTManager.Get("copy_vip_limit", WIPE10_VIP_LEVEL.ToString()));
		}
		else if(_bookTurn.type == DotaType.Activity)
		{
			int index = _bookTurn.turn.maxTimes - _down.fightcount;
			PureMVC.Patterns.Facade.Instance.SendNotification("WIPE_ACTIVITY_FIGHT", new object[] { _bookTurn, System.Math.Min(index == 0 ? MAX_WIPE_TIME : index, MAX_WIPE_TIME), 1});
		}
	}
}
