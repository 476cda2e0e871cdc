/*
 * Moves a hero between skill casts. The component starts disabled, turns on when the hero spawns
 * and turns off on the proxy's timeout. Each update passes a chain of early returns. It then
 * either idles for a pending pre-action or walks toward the nearest opponent. Once on screen and
 * within a discounted action range, the hero idles and raises readyForBattle. Nearby teammates are
 * separated by stepping along z. ExitOut runs a coroutine that walks the hero off the right edge
 * and sends DOTA_NEXT.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using PureMVC.Patterns;

public class HeroAI : MatchBehavior {
	/// <summary>
	/// Slot of this hero in its side's list, refreshed each update; it only selects a
	/// DistanceDiscount factor.
	/// </summary>
	int index; 

	public event Action walkToBattle;
	public event Action readyForBattle;

	public const float BATTLE_HALF_WIDTH = 11f;
	private float _turnFaceDelta = 0.5f;
	private Vector3 _teamerSpace = new Vector3(0.1f, 0.1f, 0.1f);
	private float _teamerSpaceMagnitude = 1.3f;
	/// <summary>
	/// Z limit of the separation band; a step that would pass it flips _bandDirect instead of
	/// moving.
	/// </summary>
	private int _bandlineZ = 10;
	private int _bandDirect = 1;
	private float _halfHeroBody = 1.0f;//hero模型长度
	/// <summary>
	/// At or below zero the hero separates from higher-queue teammates by stepping toward -z; above
	/// zero it separates from lower-queue ones by stepping toward +z. Flipping _bandDirect swaps
	/// the two.
	/// </summary>
	private int _bandQueue
	{
		get
		{
			return _bandDirect * mHero.queue;
		}
	}
	private float _staggerRate = 2.0f;
	private SimpleAI _actionAI;
	/// <summary>
	/// One factor per list slot, so the first hero engages at 70% of its range and the fifth at
	/// 110%.
	/// </summary>
	public List<float> DistanceDiscount = new List<float>(){(float)0.7,(float)0.8,(float)0.85,(float)0.95,(float)1.1};
	private bool _isOuting = false;
	private Hero _mHero;
	protected Hero mHero {
		get {
			if(_mHero == null) {
				_mHero = this.GetComponent<Hero>();
			}
			return _mHero;
		}
	}
	
	private System.Type[] _lockStateEffects;
	private System.Type[] _lockButCanMoveStateEffects;
	protected DotaProxy _dotaProxy;
	
	protected override void _Awake()
	{
		_lockStateEffects = new System.Type[] { typeof(Locked), typeof(Stunned), typeof(InPetrifaction) };
		
		_lockButCanMoveStateEffects = new System.Type[] { typeof(Silenced) };
		
		mHero.spawned += mHero_spawned;
		_dotaProxy = Facade.Instance.RetrieveProxy(DotaProxy.NAME) as DotaProxy;
		if(_dotaProxy != null)
			_dotaProxy.onDotaTimeOut += _dotaProxy_onDotaTimeOut;
		// Stays off until the spawned event, so nothing moves earlier.
		enabled = false;
		_actionAI = GetComponent<SimpleAI>();
	}

	void _dotaProxy_onDotaTimeOut ()
	{
		enabled = false;
	}

	void mHero_spawned (Hero hero)
	{
		enabled = true;
	}
	
	protected override void _Destroy()
	{

		mHero.spawned -= mHero_spawned;
		if(_dotaProxy != null) {
			_dotaProxy.onDotaTimeOut -= _dotaProxy_onDotaTimeOut;
			_dotaProxy = null;
		}
		
		_mHero = null;
	}
	Hero _oldNearOpp = null; 
	private float _checkNearOppDistance = 0.9f;
	protected override void _OnUpdate()
	{
		// While walking out, any running action is forced to quit every frame, and _WalkOut moves
		// the hero instead.
		if(_isOuting) {
			if(mHero.mAction != null) {
				mHero.mAction.forceQuit = true;
			}
			return;
		}
		if(_dotaProxy == null || _dotaProxy.isGameOver) {
			return;
		}
		if(MatchManager.instance.match.isQtePause) {
			return;
		}
		//死亡
		if(mHero.state == HeroState.DEAD) {
			return;
		}
		//转场
		if(mHero.state == HeroState.DEPARTURE) {
			return;
		}
		if (HeroAction.isAnyPausing) {
			return;
		}
		if(mHero.state == HeroState.DYING) {
			return;
		}
		if(mHero.state == HeroState.GONE) {
			return;
		}
		if(mHero.heroAnimation == HeroAnimation.Outing) {
			return;
		}
		if(mHero.GetComponent<CannotAction>() != null) {
			return;
		}
		//对局开始时控制状态
		if(mHero.ExistStateEffect(_lockStateEffects)) {
			return;
		}
		//对局开始，移动到中间位置
		if(!_dotaProxy.isReplay && _actionAI.CanDoPreAction()) {
			_ReadyForBattle();
			return;
		}
		
		Hero nearOpp = mHero.GetNearOpp();
		if (nearOpp == null) {
			if(mHero.mAction != null) {
				mHero.mAction.forceQuit = true;
			}
			_WaitOut();
			return;
		}
		// Keeps the old target when it is alive, on the new one's team, and the two sit nearly
		// symmetric around this hero. Example: x offsets of -2.0 and +2.3 sum to 0.3, under 0.9,
		// so the target does not flip.
		if(_oldNearOpp!= null && _oldNearOpp != nearOpp 
		   && _oldNearOpp.state != HeroState.DEAD && _oldNearOpp.state != HeroState.GONE 
		   && _oldNearOpp.teamID == nearOpp.teamID)
		{
			if(Mathf.Abs(_oldNearOpp.position.x + nearOpp.position.x - 2*mHero.position.x) < _checkNearOppDistance)
			{
				nearOpp = _oldNearOpp;
			}
		}
		_oldNearOpp = nearOpp;
		
		// A close teammate blocks _ReadyForBattle below and, outside super-move, is pushed apart.
		Hero nearTeamer = _CheckNearTeamer();
		if(nearTeamer != null && !mHero.isSuperMove) {
			_StaggerTeamer(nearTeamer);
		}
		if(mHero.CanDoSuperAction()) {
			mHero.SetEnergy();
		}
		var myHeroes=MatchManager.instance.myHeroes;
		var oppHeroes=MatchManager.instance.OppHeroes;
		if (mHero.isRealMine) {
			index =ReturIndex (myHeroes,mHero);
			
		} else {
			index=ReturIndex(oppHeroes,mHero);
		}

		// 作用范围控制
		int actionRange = _actionAI.GetActionRange();
		if(actionRange <= 0) {
			actionRange = mHero.attackDistance;
		}
		actionRange = (int) (actionRange * DistanceDiscount[index]);
		
		bool isInRange = Mathf.Abs(mHero.matchObject.position.x - nearOpp.matchObject.position.x) * 100 < actionRange;
		
		bool isInCamera = AspectUtility.screenRect.Contains(Camera.main.WorldToScreenPoint(mHero.position));
		// Super-move, set by ResetOuting, ends the first time the hero is in range and on screen.
		if(isInRange && isInCamera && mHero.isSuperMove) {
			mHero.isSuperMove = false;
		}

		if(!isInRange || !isInCamera) {
			_WalkToBattle(nearOpp);
		} else if(nearTeamer == null) {
			_ReadyForBattle();
		}
		
		// 面对
		bool isNeedTurn = false;
		if(mHero.isFacingRight && mHero.state == HeroState.WALKING) {
			isNeedTurn = mHero.matchObject.position.x > nearOpp.matchObject.position.x + _turnFaceDelta;
		} else if (!mHero.isFacingRight && mHero.state == HeroState.WALKING) {
			isNeedTurn = mHero.matchObject.position.x < nearOpp.matchObject.position.x - _turnFaceDelta;
		}
		
		if(isNeedTurn) {
			mHero.TurnFace(true);
		}
		
		if(mHero.ExistStateEffect(_lockButCanMoveStateEffects)) {
			return;
		}
	}
	
	/// <summary>
	/// Only the player's own heroes are reset; other heroes keep their state.
	/// </summary>
	private void _WaitOut()
	{
		if(mHero.isRealMine) {
			if(! mHero.isFacingRight) {
				mHero.TurnFace(true);
			}
			if(mHero.state != HeroState.IDLE) {
				mHero.state = HeroState.IDLE;
			}
		}
	}
	
	/// <summary>
	/// The notification goes out only while the proxy's isHeroApproach is false, and sending it
	/// sets the flag. Orders 0 to 2 pick the battle, and any other order keeps the first.
	/// readyForBattle fires only if the hero ends up idle with its action AI disabled.
	/// </summary>
	private void _ReadyForBattle()
	{
		//第一次对战时，弹出对场对话（英雄没有接近对手时，弹出对场对话）
		if (!_dotaProxy.isHeroApproach) {
			_dotaProxy.isHeroApproach = true;
			AppearTime appearTime = AppearTime.joinInFirstBattle;
			switch (_dotaProxy.order) {
			case 0:
				appearTime = AppearTime.joinInFirstBattle;
				break;
			case 1:
				appearTime = AppearTime.joinInSecondBattle;
				break;
			case 2:
				appearTime = AppearTime.joinInThirdBattle;
				break;
			}
			object[] vs = new object[2]{appearTime, 1};
			Facade.Instance.SendNotification("SHOW_DOTA_TOTURIAL", vs);
		}
		mHero.SetEnergy();
		if(mHero.state == HeroState.WALKING || mHero.state == HeroState.INIT) {
			mHero.state = HeroState.IDLE;
		}
		if (mHero.state == HeroState.IDLE && !mHero.actionAI.isEnabled && readyForBattle != null) {

			readyForBattle();
		}
	}
	
	/// <summary>
	/// walkToBattle fires only on entering WALKING. Each step is moveSpeed * 1.3 * moveDistance *
	/// deltaTime along the facing direction; speed 1, moveDistance 2 and 0.02 s give 0.052.
	/// </summary>
	private void _WalkToBattle(Hero nearOpp)
	{
		if(mHero.heroAnimation != HeroAnimation.Run) {
			mHero.SetAnimation(HeroAnimation.Run, true);
			mHero.SetAnimationTimeScale(mHero.moveTimeScale);
		}

		if(mHero.state != HeroState.WALKING) {
			mHero.state = HeroState.WALKING;
			if(walkToBattle != null) {
				walkToBattle();
			}
		}
		
		float moveDistance = mHero.moveSpeed * 1.3f * mHero.baseData.moveDistance * MatchManager.instance.deltaTime;
		Vector3 positionNow = matchObject.position;
		if(mHero.isFacingRight) {
			positionNow.x += moveDistance;
		} else {
			positionNow.x -= moveDistance;
		}
		matchObject.position = positionNow;
	}
	
	/// <summary>
	/// Finds the first other living hero in Hero.allHeros within 1.3 units whose queue lies on the
	/// side that _bandQueue picks; team is not checked.
	/// </summary>
	private Hero _CheckNearTeamer()
	{
		Hero nearTeamer = null;
		if(_bandQueue <= 0) {
			nearTeamer = Hero.allHeros.Find(h => h != mHero && h.state != HeroState.DEAD && h.queue > mHero.queue 
			               && Vector3.Distance(h.matchObject.position, mHero.matchObject.position) < _teamerSpaceMagnitude);
		} else {
			nearTeamer = Hero.allHeros.Find(h => h != mHero && h.state != HeroState.DEAD && h.queue < mHero.queue 
			               && Vector3.Distance(h.matchObject.position, mHero.matchObject.position) < _teamerSpaceMagnitude);
		}
		return nearTeamer;		                            
	}
	
	/// <summary>
	/// Each call steps the hero 0.1 on y and z toward the band edge, or only flips _bandDirect when
	/// the step would cross ±10. A teammate that passes the half-body test and is not departing is
	/// pushed 0.2 along the facing direction, and this hero moves 0.2 back.
	/// </summary>
	private void _StaggerTeamer(Hero nearTeamer)
	{
		if(mHero.state != HeroState.WALKING) {
			mHero.state = HeroState.WALKING;
			if(walkToBattle != null) {
				walkToBattle();
			}
		}
		
		Vector3 positionNow = mHero.matchObject.position;
		if(_bandQueue <= 0) {
			if(positionNow.z - _teamerSpace.z < -_bandlineZ) {
				_bandDirect *= -1;
			} else {
				if(mHero.isFacingRight && nearTeamer.matchObject.position.x < positionNow.x + _halfHeroBody && nearTeamer.state != HeroState.DEPARTURE) {
					nearTeamer.matchObject.position = new Vector3(nearTeamer.matchObject.position.x + _staggerRate * _teamerSpace.x, nearTeamer.matchObject.position.y, nearTeamer.matchObject.position.z);
					positionNow.x -= _staggerRate * _teamerSpace.x;
				} else if (!mHero.isFacingRight && nearTeamer.matchObject.position.x > positionNow.x + _halfHeroBody && nearTeamer.state != HeroState.DEPARTURE) {
					nearTeamer.matchObject.position = new Vector3(nearTeamer.matchObject.position.x - _staggerRate * _teamerSpace.x, nearTeamer.matchObject.position.y, nearTeamer.matchObject.position.z);
					positionNow.x += _staggerRate * _teamerSpace.x;
				}
				positionNow.y -= _teamerSpace.y;
				positionNow.z -= _teamerSpace.z;
			}
		} else {
			if(positionNow.z + _teamerSpace.z > _bandlineZ) {
				_bandDirect *= -1;
			} else {
				if(mHero.isFacingRight && nearTeamer.matchObject.position.x < positionNow.x + _halfHeroBody && nearTeamer.state != HeroState.DEPARTURE) {
					nearTeamer.matchObject.position = new Vector3(nearTeamer.matchObject.position.x + _staggerRate * _teamerSpace.x, nearTeamer.matchObject.position.y, nearTeamer.matchObject.position.z);
					positionNow.x -= _staggerRate * _teamerSpace.x;
				} else if (!mHero.isFacingRight && nearTeamer.matchObject.position.x > positionNow.x + _halfHeroBody && nearTeamer.state != HeroState.DEPARTURE) {
					nearTeamer.matchObject.position = new Vector3(nearTeamer.matchObject.position.x - _staggerRate * _teamerSpace.x, nearTeamer.matchObject.position.y, nearTeamer.matchObject.position.z);
					positionNow.x += _staggerRate * _teamerSpace.x;
				}
				positionNow.y += _teamerSpace.y;
				positionNow.z += _teamerSpace.z;
			}
		}
		mHero.matchObject.position = positionNow;
	}
	
	/// <summary>
	/// Dead heroes do not walk out.
	/// </summary>
	public void ExitOut() {
		//死亡
		if(mHero.state != HeroState.DEAD) {
			StartCoroutine(_WalkOut());
		}
	}
	
	private IEnumerator _WalkOut()
	{
		yield return null;
		
		mHero.isSuperMove = false;
		
		_isOuting = true;

		mHero.state = HeroState.WALKING;
		mHero.SetAnimationTimeScale(mHero.moveOutScale);
		
		_AddHealthAndEnergy();
		
		mHero.isOut = true;
		
		// Walks toward +x at moveOutSpeed * 1.4 until two half-bodies past half of BATTLE_WIDTH.
		// Calling ResetOuting during the walk clears _isOuting and ends it early, and DOTA_NEXT is
		// sent either way.
		while(mHero.matchObject.position.x < GameConfig.BATTLE_WIDTH / 2 + 2 * _halfHeroBody) {
			yield return null;
			Vector3 positionNow = matchObject.position;
			positionNow.x += mHero.moveOutSpeed * 1.4f * mHero.baseData.moveDistance * MatchManager.instance.deltaTime;
			matchObject.position = positionNow;
			
			if(!_isOuting) {
				break;
			}
		}
		ResetOuting();
		
		Facade.Instance.SendNotification("DOTA_NEXT");
	}
	
	/// <summary>
	/// Ends an exit and turns on super-move, under which updates skip teammate separation until the
	/// hero reaches range on screen.
	/// </summary>
	public void ResetOuting() {
		mHero.isSuperMove = true;
		mHero.SetAnimationTimeScale(mHero.moveTimeScale);
		_isOuting = false;
		mHero.isOut = false;
	}
	
	private void _AddHealthAndEnergy()
	{
		AddHealthAndEnergy();
	}
	/// <summary>
	/// 每回合进入和退出增加的血量
	/// </summary>
	public void AddHealthAndEnergy() {
		// Flat per-round amounts; _WalkOut applies them once per exit.
		mHero.health += mHero.hpSpeed;
		mHero.ShowAddHealth(mHero.hpSpeed);
		mHero.energy += mHero.mpSpeed;
		mHero.ShowAddEnergy(mHero.mpSpeed);
	}
	/// <summary>
	/// 获取英雄在出战英雄列表的索引
	/// </summary>
	/// <returns>The retur index.</returns>
	/// <param name="heros">出战英雄列表.</param>
	/// <param name="hero">待查找的英雄.</param>
	private int ReturIndex(List<Hero> heros,Hero hero)
	{
		// Compares by reference; a hero absent from the list gets 0, the first discount slot.
		for(int i=0;i<heros.Count;i++)
		{
			if (hero==heros[i]) {
				return i;
			}
		}
		return 0;
	}
}
