/*
 * Controls one pooled visual effect attached to a hero. Init records the effect id, the hero it
 * belongs to and the owner that cast it. _Init then orients the effect, enlarges particles for
 * boss owners and subscribes to events. The effect returns to the pool when the owner dies, when
 * the current order ends (if requested), or, when no particle system loops, once every particle
 * has finished. Global pause events from HeroAction freeze and resume its particles, animations
 * and UV animators, and OnDestroy removes these subscriptions and unregisters the effect from
 * DisplayManager.
 */
using UnityEngine;
using System.Collections;
using PureMVC.Patterns;
using System.Collections.Generic;

public class DFX : MonoBehaviour
{
	#region Fields
	
	/// 特效ID，Display对象的ID不是技能ID，因为一个技能有可能有多个特效
	private int _id;
	
	/// 英雄对象
	private Hero _hero;
	private Hero _owner;
	
	/// 结束后销毁
	private bool _isDestroyWhenOrderOver;
	
	///	代理
	private DotaProxy _proxy;
	
	// 检查间隔
	private float _checkInterval = 0.5f;
	
	/// <summary>
	/// When true, a super attack by the effect's hero resumes the effect while a global pause is
	/// holding it.
	/// </summary>
	private bool _canCancelPausedWhenSuper;
	
	public bool activeWithAnimation;
	#endregion
	
	#region Properties
	
	/// 特效ID的属性
	public int id
	{
		get
		{
			return _id;
		}
	}
	
	/// 获取英雄对象
	public Hero hero
	{
		get
		{
			return _hero;
		}
	}
	#endregion
	
	#region Public
	
	/// 初始化特效对象
	public void Init(int id,
	                 Hero hero, 
	                 Hero owner,
	                 bool isDestroyWhenOrderOver,
	                 bool canCancelPausedWhenSuper,
	                 bool activeWithAnimation = false)
	{
		_id = id;
		_hero = hero;
		_owner = owner;
		// The owner's death recycles the effect, and OnDestroy removes this handler.
		_owner.die += _OwerDie;
		_isDestroyWhenOrderOver = isDestroyWhenOrderOver;
		_canCancelPausedWhenSuper = canCancelPausedWhenSuper;
		
		this.activeWithAnimation = activeWithAnimation;
		_Init();
	}
	#endregion
	
	#region Private
	
	///	初始化特效对象
	private void _Init()
	{
		// 左右翻转配置
		U_FXFliper fliper = GetComponent<U_FXFliper>();
		if (fliper != null)
		{
			// Flips when the prefab's authored facing differs from the hero's; for example, a
			// prefab facing right on a hero facing left gives true.
			bool flip = fliper.isFacingRight != hero.isFacingRight;
			if (fliper.type == U_FXFliper.FlipType.Flip_Depend_On_FacingRight_And_Target_From_Owner &&
			    _owner != null && hero != null)
			{
				// For this flip type the direction comes from positions instead: owner x 3 and
				// hero x 1 give true, so the effect flips when the owner stands to the hero's
				// right.
				flip = _owner.position.x > hero.position.x;
			}
			
			if (flip)
			{
				if (fliper.flipper == null)
				{
					fliper.flipper = transform;
				}
				
				Vector3 scale;
				if (fliper.type == U_FXFliper.FlipType.HorizontalScale)
				{
					scale = fliper.flipper.localScale;
					scale.x *= -1;
					fliper.flipper.localScale = scale;
				}
				else
				{
					scale = fliper.flipper.localEulerAngles;
					if ( fliper.type == U_FXFliper.FlipType.VerticalRotate)
					{
						scale.z = 180f;
					}
					else
					{
						scale.y = 180f;
					}
					fliper.flipper.localEulerAngles = scale;
				}
				
				// When a separate child is flipped, the flag is toggled so the component's
				// recorded facing matches the new orientation.
				if (fliper.flipper != transform)
				{
					fliper.isFacingRight = !fliper.isFacingRight;
				}
			}
		}
		
		var particless = GetComponentsInChildren<ParticleSystem>();
		if (_owner.isBoss)
		{
			foreach (var ps in particless)
			{
				// Boss-owned effects get particles 1.5 times their start size, so a start size of
				// 2 becomes 3.
				ps.startSize *= 1.5f;
			}
		}
		
		if (particless.Length > 0)
		{
			// A looping system would keep the effect alive indefinitely, so the completion poll
			// starts only when no system loops. Effects with no particles depend on the other
			// recycle triggers.
			if (!System.Array.Exists<ParticleSystem>(particless, p => p.loop))
			{
				StartCoroutine(_CheckRecycle());
			}
		}
		
		_proxy = Facade.Instance.RetrieveProxy(DotaProxy.NAME) as DotaProxy;
		
		if (_isDestroyWhenOrderOver)
		{
			_proxy.onCurrentOrderOver += _proxy_onCurrentOrderOver;
		}
		
		HeroAction.beforeAnyPause += HeroAction_beforeAnyPause;
		HeroAction.afterAnyPause += HeroAction_afterAnyPause;
		HeroAction.beforeAnySuperAttack += HeroAction_beforeAnySuperAttack;
	}
	
	void HeroAction_beforeAnySuperAttack (Hero attacker, List<Hero> targets, HeroAction action)
	{
		if (attacker == hero && action.isSuperAction &&
		    _canCancelPausedWhenSuper)
		{
			var particless = GetComponentsInChildren<ParticleSystem>();
			foreach (var ps in particless)
			{
				if (ps.isPaused)
				{
					ps.Play();
				}
			}
			
			var animations = GetComponentsInChildren<Animation>();
			foreach (var anim in animations)
			{
				anim.enabled = true;
			}
			
			var uvAnimators = GetComponentsInChildren<UVAnimCtrl>(true);
			foreach (var uv in uvAnimators)
			{
				uv.isEnable = true;
			}
		}
	}
	
	void HeroAction_afterAnyPause (Hero attacker, List<Hero> targets, HeroAction action)
	{
		// Resumes only after no pause remains active, so nested pauses keep the effect frozen
		// until the last one ends.
		if (HeroAction.isAnyPausing)  
		{
			return;
		}
		
		var particless = GetComponentsInChildren<ParticleSystem>();
		foreach (var ps in particless)
		{
			if (ps.isPaused)
			{
				ps.Play();
			}
		}
		
		var animations = GetComponentsInChildren<Animation>();
		foreach (var anim in animations)
		{
			anim.enabled = true;
		}
		
		var uvAnimators = GetComponentsInChildren<UVAnimCtrl>(true);
		foreach (var uv in uvAnimators)
		{
			uv.isEnable = true;
		}
	}
	
	void HeroAction_beforeAnyPause (Hero attacker, List<Hero> targets, HeroAction action)
	{
		// Stays running when the hero's own action is pausing, or when the hero is on a super
		// action and belongs to the attacker's team.
		if (hero.mAction != null && hero.mAction.isPausing)
		{
			return;
		}
		
		if (hero.mAction != null && hero.mAction.isSuperAction &&
		    hero.realTeamID == attacker.realTeamID)
		{
			return;
		}
		
		var particless = GetComponentsInChildren<ParticleSystem>();
		foreach (var ps in particless)
		{
			if (ps.isPlaying)
			{
				ps.Pause();
			}
		}
		
		var animations = GetComponentsInChildren<Animation>();
		foreach (var anim in animations)
		{
			anim.enabled = false;
		}
		
		var uvAnimators = GetComponentsInChildren<UVAnimCtrl>(true);
		foreach (var uv in uvAnimators)
		{
			uv.isEnable = false;
		}
	}
	
	///	当前回合结束
	private void _proxy_onCurrentOrderOver()
	{
		Pool.Recycle(this.gameObject);
	}
	
	///	检查回收
	private IEnumerator _CheckRecycle()
	{
		while (true)
		{
			// Polls every half second and recycles once IsAlive(true) is false for every child
			// system.
			yield return new WaitForSeconds(_checkInterval);
			
			bool noneAlive = true;
			foreach (var ps in GetComponentsInChildren<ParticleSystem>())
			{
				if (ps.IsAlive(true))
				{
					noneAlive = false;
				}
			}
			
			if (noneAlive)
			{
				Pool.Recycle(this.gameObject);
			}
		}
	}
	#endregion
	
	public void Occor()
	{
	}
	
	private void OnDestroy()
	{
		HeroAction.beforeAnyPause -= HeroAction_beforeAnyPause;
		HeroAction.afterAnyPause -= HeroAction_afterAnyPause;
		HeroAction.beforeAnySuperAttack -= HeroAction_beforeAnySuperAttack;
		
		DisplayManager.instance.RemoveFX(this);
		
		if (_isDestroyWhenOrderOver && _proxy != null)
		{
			_proxy.onCurrentOrderOver -= _proxy_onCurrentOrderOver;
		}
		
		if (_owner != null)
		{
			_owner.die -= _OwerDie;
		}
		
		_proxy = null;
	}
	
	private void 
		_OwerDie()
	{
		Pool.Recycle(gameObject);
	}
}
