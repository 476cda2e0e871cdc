/*
 * Knocks each living opposing hero standing within a set distance in front of the caster into a
 * ballistic arc, then moves the caster back. Attack ignores the passed targets and collects living
 * heroes of other teams itself. It marks the caster BUSY and, after _hitDelay, starts
 * _crashTarget. That coroutine filters heroes by confirmation, miss roll and distance relative to
 * facing. It launches each hero that is hit to a clamped landing point and then returns the caster
 * to NORMAL. _checkMis decides misses from the level gap between the target and the action.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 英雄撞击地面，产生连锁击飞效果
/// </summary>
public class Crash : HeroAction
{
	//战斗屏幕宽度
	private const float _battleScreenWidth = 10.50f;
	/// <summary>
	/// These layout values are floats in hundredths, so a _standBack of 80 moves the caster 0.8
	/// units.
	/// </summary>
	private float _standBack { get { return layout.GetFloat("_standBack") * 0.01f; } }
    private EffectPos _hitFXPos { get { return (EffectPos)layout.GetEnum("_hitFXPos"); } }
    private string _hitFX { get { return layout.GetString("_hitFX"); } }
	//攻击延迟
	private float _delay { get { return layout.GetFloat("_delay") * 0.01f;} }
	//目标距离施法者的方向敏感度
	private float _hitArea { get { return layout.GetFloat("_hitArea") * 0.01f; } }
	//目标抛出的最大高度
	private float _hight { get { return layout.GetFloat("_hight") * 0.01f; } }
	//目标落点距离施法者的距离
	private float _hitDistance { get { return layout.GetFloat("_hitDistance") * 0.01f; } }
	//击飞速度
	private float _hitSpeed { get { return layout.GetFloat("_hitSpeed") * 0.01f; } }

	private float _hitDelay { get { return layout.GetFloat("_hitDelay") * 0.01f; } }

	protected override IEnumerator Attack(List<Hero> targets)
	{
		List<Hero> oppHeroes = new List<Hero>();
		Hero.allHeros.ForEach(delegate(Hero h)
		{
			if (h.teamID != mHero.teamID && h.state != HeroState.DIE)
			{
				oppHeroes.Add(h);
			}
		});

		// BUSY is set back to NORMAL at the end of _crashTarget.
		mHero.state = HeroState.BUSY;
		mHero.SetAnimation(mHeroAnimation, false);

        _SuperActionPause(oppHeroes);
        yield return StartCoroutine(WaitForSuperAction(_hitDelay, _OnFX, oppHeroes, true));
	}

    private void _OnFX(List<Hero> targets)
    {
        StartCoroutine(_crashTarget(targets));
    }

	/// <summary>
	/// 获得受击目标
	/// </summary>
	private IEnumerator _crashTarget(List<Hero> targets)
	{
		// Distances are signed by facing so one comparison pattern works both ways. Facing right,
		// standBack becomes negative so the caster steps back to the left, while hitArea and
		// hitDistance stay positive.
		float standBack = 0f;
		float hitArea = 0f;
		float hitDistance = 0f;

		//朝向向左时，反向
		if (mHero.isFacingRight)
		{
			standBack = _standBack * -1;
			hitArea = _hitArea;
			hitDistance = _hitDistance;
		}
		else
		{
			standBack = _standBack;
			hitArea = _hitArea * -1;
			hitDistance = _hitDistance * -1;
		}

		for (int i = 0; i < targets.Count; i++)
		{
			// A hero is skipped if it is unconfirmed, dead or misses. The miss roll comes before
			// the range check, so heroes out of range can still show MISS text.
			Hero tTarget = this.ConfirmTarget(targets[i]);
			if (tTarget != null && tTarget.state != HeroState.DIE && !_checkMis(tTarget))
			{
				// Only heroes strictly in front and within hitArea are hit. Facing right with the
				// caster at x 0 and hitArea 3, a target at x 2 qualifies, while targets at x 0 or
				// x 3 do not.
				if (mHero.isFacingRight)
				{
					//小于攻击范围内攻击分类前的英雄
					if (tTarget.matchObject.position.x - mHero.matchObject.position.x > 0 && tTarget.matchObject.position.x - mHero.matchObject.position.x < hitArea)
					{
						//位移结束时目标所站的位置
						Vector3 targetPos = tTarget.matchObject.position + new Vector3(hitDistance, 0, 0);
						//矫正浮空目标的击飞落点修正
						if (tTarget.canUp)
						{
							// An airborne target is sent to ground level, y 0, instead of staying
							// at its current height.
							targetPos.y = 0;
						}
						//矫正被抛飞目标落点
						targetPos.x = targetPos.x <= -_battleScreenWidth ? -_battleScreenWidth : targetPos.x;
						// The landing x is clamped to ±10.5: a target at x 8 with hitDistance 4
						// would land at 12 and is held at 10.5.
						targetPos.x = targetPos.x >= _battleScreenWidth ? _battleScreenWidth : targetPos.x;

						//击飞并抛出到目标位置
						Ballistic ballistic = tTarget.matchObject.AddComponent<Ballistic>();
						ballistic.Init(this);
						ballistic.Shoot(
							tTarget, targetPos, _hitSpeed, _hight, 3600, 0, 0);

						tTarget.AddHeroFX(_hitFX, _hitFXPos);
					}
				}
				else
				{
					//小于攻击范围内攻击分类前的英雄
					if (tTarget.matchObject.position.x - mHero.matchObject.position.x < 0 && tTarget.matchObject.position.x - mHero.matchObject.position.x > hitArea)
					{
						//位移结束时目标所站的位置
						Vector3 targetPos = tTarget.matchObject.position + new Vector3(hitDistance, 0, 0);

						//矫正浮空目标击飞落点
						if (tTarget.canUp)
						{
							targetPos.y = 0;
						}
						//矫正被抛飞目标落点
						targetPos.x = targetPos.x <= -_battleScreenWidth ? -_battleScreenWidth : targetPos.x;
						targetPos.x = targetPos.x >= _battleScreenWidth ? _battleScreenWidth : targetPos.x;

						//击飞并抛出到目标位置
						Ballistic ballistic = tTarget.matchObject.AddComponent<Ballistic>();
						ballistic.Init(this);
						ballistic.Shoot(
							tTarget, targetPos, _hitSpeed, _hight, 3600, 0, 0);
						tTarget.AddHeroFX(_hitFX, _hitFXPos);
					}
				}
			}
		}
		
		// The caster's state and position change only after every target has been processed, in
		// the same frame as the launches.
		mHero.state = HeroState.NORMAL;

		//施法者后退相应距离
        mHero.matchObject.position += new Vector3(standBack, 0, 0);
		yield return null;
	}

	private bool _checkMis(Hero target)
	{
		if (target.allMiss)
		{
			return true;
		}
		int levelPercent = 0;
		// levelIndex here is the action's own. A target at or below it keeps missRatio at 100,
		// which makes the miss threshold 0.
		levelPercent = target.dynamicData.levelIndex - levelIndex;
		int missRatio = 100;
		if (levelPercent > 0)
		{
			// This is integer division. A target 5 levels above gives 1000 / 15 = 66, so a roll
			// below 34 misses; a target 10 levels above gives 50, so a roll below 50 misses.
			missRatio = 1000 / (levelPercent + 10);
		}
		if (mHero.Random(0, 100) < (100 - missRatio))
		{
			MatchManager.instance.PushFrameData(new FFloatText(target, FloatTextType.MISS, "floating_text_miss"));
			return true;
		}
		return false;
	}
}
