/*
 * A single-target variant that fires a bullet effect, lifts the target to a configured offset,
 * holds it there and drops it back to where it started. Attack schedules _OnFX after fxDelay for
 * the first target only. _OnFX schedules the inherited ApplyEffect after hitDelay. The overridden
 * _ApplyEffect lifts every target that is not already up, waits out the whole float, runs the
 * parent effect and then clears canUp.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 冲撞敌人
/// 1. 冲撞对方英雄移动，结束后产生效果，（角色不移动）
/// 2. 上升后有后摇
/// 3. 受击后掉落方式与击飞不同
/// 4. 上升高度可以在编辑器调整，不一定是地面
/// </summary>
public class AssaultTargets : HeroAction
{
	#region 参数
	
	private float _fxDelay { get { return layout.GetInt("fxDelay") * 0.01f; } }	// 多长时间发射子弹

	public string fx { get { return layout.GetString("fx"); } }	// 子弹特效
	
	public bool isPlayAtTargetPos { get { return layout.GetBool("isPlayAtTargetPos"); } }	// 子弹特效是否在受击者位置播, 不勾选则在施法者位置播
	
	public Vector3 upPos { get { return layout.GetVector3("upPos"); } } // 被攻击者上升位置相对施法者的位置，server会自动将坐标转换到左边

	private float _hitDelay { get { return layout.GetInt("hitDelay") * 0.01f; } }	// 受击者被拉起时间
	private float _upTime { get { return layout.GetInt("upTime") * 0.01f; } }	// 浮空(升-降)时间
	private float _waitTime { get { return layout.GetInt("waitTime") * 0.01f; } }	// 被攻击值悬空时间
	#endregion

	#region 常规

	protected override IEnumerator Attack(List<Hero> targets)
	{
		if(targets.Count > 1)
		{
			Debug.LogError("错误：AssaultTargets不支持多重施法");
		}

		// Only targets[0] is used; any extra targets only cause the logged error.
		StartCoroutine(WaitForSuperAction(_fxDelay, _OnFX, targets[0], true));

		_SuperActionPause(targets);
	
		yield return StartCoroutine(WaitForSuperAction(mHero.SetAnimation(mHeroAnimation, false), true));
	}

	/// <summary>
	/// 施法特效, 子弹
	/// </summary>
	/// <param name="target"></param>
	private void _OnFX(Hero target)
	{
		// An Unreachable target gets neither the bullet nor the scheduled effect.
		if(target.GetComponent<Unreachable>() != null)
		{
			return;
		}

		if(fx != null)
		{
			if (isPlayAtTargetPos)
			{
				_BuildDMoveEffect(fx, target.position);
			}
			else
			{
				_BuildDMoveEffect(fx, mHero.position);
			}
		}
		else
		{
			Debug.LogError(mHero.dynamicData.tplID + " 的AssaultTargets技能缺少FX");
		}
		StartCoroutine(WaitForSuperAction(_hitDelay, ApplyEffect, target, true));
	}

	protected override IEnumerator _ApplyEffect(List<Hero> targets, int magnify)
	{
		foreach (Hero target in targets)
		{
			if(!target.canUp)
			{
				_UpDown(target);
			}
		}

		// The rise and the fall both take _upTime. With upTime 0.3 and waitTime 0.5, the parent
		// effect runs 1.1 s after the lift.
		yield return StartCoroutine(WaitForSuperAction(_waitTime + _upTime * 2f, true));

		yield return StartCoroutine(_ParentApplyEffect(targets, magnify));

		// canUp is cleared only after the parent effect finishes, so the target is not lifted
		// again while it is floating.
		foreach (Hero target in targets)
		{
			target.canUp = false;
		}
	}

	private void _UpDown(Hero target)
	{
		if (target.mAction != null)
		{
			if (target.mAction.canBeSilended)
			{
				target.mAction.forceQuit = true;
			}
		}
		
		// The target's running action is stopped even when the target is Unreachable; only the
		// lift itself is skipped.
		if (target.GetComponent<Unreachable>() != null)
		{
			return;
		}

		target.canUp = true;
		CannotAction c = target.AddEffect<CannotAction>();
		UpDown u = target.AddEffect<UpDown>();
		u.Init(this);
		// The target drops back to its start position, and the fall takes _upTime just like the
		// rise.
		u.Do(target.matchObject.position + upPos, target.matchObject.position, _upTime, _waitTime, _upTime, c);
	}
	#endregion
}
