/*
 * Lifts each distinct target into the air and applies the action's effect to the targets one after
 * another, while the caster stays in place. Attack starts _ToFX alongside the cast animation.
 * _ToFX freezes the targets with CannotAction and fires the bullet effect. For each target it then
 * either releases it, when the action is interrupted or the target is Unreachable, or hands it to
 * _UpDown and schedules _ApplyEffect after the rise time. The canUp flag on a target is shared
 * state: _UpDown sets it, RestTargetMove clears it after the rise, hang and fall time, and a
 * target already up is not lifted again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 冲撞敌人
/// 1. 冲撞对方英雄移动，结束后产生效果，（角色不移动）
/// </summary>
public class AssaultTarget : HeroAction
{
	#region 参数

	/// <summary>
	/// Layout values are stored in hundredths, so an applyInterval of 25 becomes a 0.25 second gap
	/// between successive targets.
	/// </summary>
	private float _applyInterval { get { return layout.GetInt("applyInterval") * 0.01f; } }	// 收到攻击间隔
    private float _fxDelay { get { return layout.GetInt("fxDelay") * 0.01f; } }	// 多长时间发射子弹

	public string fx { get { return layout.GetString("fx"); } }	// 子弹特效
	public bool isPlayAtTargetPos { get { return layout.GetBool("isPlayAtTargetPos"); } }	// 子弹特效是否在受击者位置播, 不勾选则在施法者位置播
	
	private float _moveDelay { get { return layout.GetInt("moveDelay") * 0.01f; } }	// 中断时,被攻击者虚浮停顿时间
	private Vector3 _floatPos { get { return layout.GetVector3("upPos"); } } // 被攻击者上升位置, server会自动将坐标转换到左边
	private Vector3 _dropPos { get { return layout.GetVector3("dropPos"); } } // 回落位置相对中间的高度
	private float _upTime { get { return layout.GetInt("upTime") * 0.01f; } }	// 被攻击者上升耗时浮动时间
	private float _waitTime { get { return layout.GetInt("waitTime") * 0.01f; } }	// 被攻击值悬空时间
	private float _downTime { get { return layout.GetInt("downTime") * 0.01f; } }	// 被攻击值下落时间
	#endregion

	#region 常规

	protected override UnityEngine.Vector3 actionOffset
	{
		get
		{
			return layout.GetVector3("pos");
		}
	}

	protected override IEnumerator Attack(List<Hero> targets)
	{
		// Started without waiting, so the effect sequence runs alongside the cast animation
		// awaited below. It checks forceQuit at each stage to stop when the action is interrupted.
		StartCoroutine(_ToFX(targets));

		_SuperActionPause(targets);

		yield return StartCoroutine(WaitForSuperAction(mHero.SetAnimation(mHeroAnimation, false), true));
	}

	private IEnumerator _ToFX(List<Hero> targets)
	{
		// Duplicates are dropped so a hero listed twice is frozen, lifted and hit only once. The
		// error is logged, but the cast continues with the reduced list.
		List<Hero> ts = new List<Hero>();
		foreach (Hero target in targets)
		{
			if(!ts.Contains(target))
			{
				ts.Add(target);
			}
		}
		if(targets.Count != ts.Count)
		{
			Log.Error("错误：AssaultTarget不能对同一英雄多重施法");
		}

		if(layout.GetBool("isSuppressMode"))
		{
			yield return StartCoroutine(WaitForSuperAction(layout.GetInt("suppressDelay") * 0.01f, true));
			if(!forceQuit)
			{
				Vector3 pos = matchObject.position;
				float _z = pos.x;
				// The offset follows the caster's facing: a suppressOffsetX of 50 shifts
				// matchObject x by +0.5 when facing right and by -0.5 when facing left.
				float _z2 = mHero.isFacingRight ? layout.GetInt("suppressOffsetX") * 0.01f : -layout.GetInt("suppressOffsetX") * 0.01f;
				pos.x = _z + _z2;
				matchObject.position = pos;
			}
		}

		if (!forceQuit)
		{
			foreach (Hero t in ts)
			{
				// CannotAction is added before the fx delay so the targets stay frozen. Each path
				// below that does not lift a target destroys this component again.
				t.AddEffect<CannotAction>();
			}

			yield return StartCoroutine(WaitForSuperAction(_fxDelay, true));

			// 由于可能会雷执, 这里进行判断
			if(forceQuit)
			{
				foreach (Hero t in ts)
				{
					MatchBehavior.Destroy(t.GetComponent<CannotAction>());
				}
			}
			else
			{
				foreach (Hero t in ts)
				{
					_OnFX(t);
				}

				yield return StartCoroutine(WaitForSuperAction(_moveDelay, true));

				foreach (Hero t in ts)
				{
					// Interrupted or Unreachable targets are released by destroying CannotAction
					// instead of being lifted. The loop keeps going so every remaining target is
					// released too.
					if(forceQuit || t.GetComponent<Unreachable>() != null)
					{
						MatchBehavior.Destroy(t.GetComponent<CannotAction>());
					}
					else
					{
						// A target that is already up is not lifted again, but it still gets the
						// scheduled effect.
						if(!t.canUp)
						{
							_UpDown(t, t.GetComponent<CannotAction>());
						}
						// The effect lands _upTime after the lift starts. The next target is
						// handled only after the _applyInterval wait.
						StartCoroutine(WaitForSuperAction(_upTime, _ApplyEffect, t, false));
						yield return StartCoroutine(WaitForSuperAction(_applyInterval, true));
					}
				}
			}
		}
	}

	/// <summary>
	/// 施法特效, 子弹
	/// </summary>
	/// <param name="target"></param>
	private void _OnFX(Hero target)
	{
		if(!string.IsNullOrEmpty(fx))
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
			Log.Error(mHero.dynamicData.tplID + " 的AssaultTarget技能缺少FX");
		}
	}

	/// <summary>
	/// 顶起来
	/// </summary>
	/// <param name="target"></param>
	private void _UpDown(Hero target, CannotAction unreachable)
	{
		// Any action the target is running that can be silenced is stopped through its forceQuit
		// flag.
		if (target.mAction != null)
		{
			if (target.mAction.canBeSilended)
			{
				target.mAction.forceQuit = true;
			}
		}

		Vector3 floatPos = _floatPos;
		Vector3 dropPos = _dropPos;
		// Configured offsets assume a right-facing caster, so x is mirrored: an upPos x of 1.2
		// becomes -1.2 when facing left.
		if (!mHero.isFacingRight)
		{
			floatPos.x *= -1f;
			dropPos.x *= -1f;
		}
		target.canUp = true;
		UpDown u = target.AddEffect<UpDown>();
		u.Init(this);
		// The frozen target's CannotAction is handed to UpDown. A downTime at or below 0.0001,
		// such as 0, falls back to upTime, so the fall takes as long as the rise.
		u.Do(target.matchObject.position + floatPos, target.matchObject.position + dropPos, _upTime, _waitTime, _downTime > 0.0001f ? _downTime : _upTime, unreachable);
	}

	public void RestTargetMove(Hero target)
	{
		target.canUp = false;
	}

	/// <summary>
	///  效果, 受击者回归原位置; 施法者不回归原位置
	/// </summary>
	private void _ApplyEffect(Hero target)
	{
		ApplyEffect(target, true);
		// canUp is cleared after upTime + downTime + waitTime, measured from when the effect is
		// applied. For example, 0.3 + 0.3 + 0.5 gives 1.1 s.
		StartCoroutine(WaitForSuperAction(_upTime + _downTime + _waitTime, RestTargetMove, target, true));
	}

	#endregion
}
