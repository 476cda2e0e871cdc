/*
 * Charges up and fires a projectile attack. Attack plays a prepare animation and checks every 0.1
 * seconds until one of these happens: Excute is called, the charge limit passes, the action is
 * force-quit, the caster dies, or every target is dead. It then schedules _Shoot after the fx
 * delay while the release animation plays. _Shoot removes the attack FX that _PlayAttackFX stored
 * and starts _OnFX, which launches one Liner-driven projectile per live target, spaced by the
 * apply interval. _passedTime and _canExcute are shared state and are reset at the start of each
 * Attack.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class Qigong : HeroAction {

    public HeroAnimation mPrepareAniamtion {
        get {
            return (HeroAnimation)layout.GetEnum("mPrepareAniamtion");
        }
    }

    /// <summary>
    /// Seconds spent charging. Attack advances it in 0.1 steps, and _OnFX reads it to scale each
    /// projectile.
    /// </summary>
    private float _passedTime;
    /// <summary>
    /// Layout integers scaled by 0.01 in this class are hundredths, so an applyInterval of 50 gives
    /// 0.5.
    /// </summary>
    protected float _applyInterval {
        get {
            return layout.GetInt("applyInterval") * 0.01f;
        }
    }
    private float _fxDelay {
        get {
            return layout.GetInt("fxDelay") * 0.01f;
        }
    }
    //飞行速度
    private float _flySpeed {
        get {
            return layout.GetInt("flySpeed") * 0.01f;
        }
    }
	//最大聚气时间
    public int maxJuqiTime {
        get {
            return  layout.GetInt("maxJuqiTime");
        }
    }
    public string projectile {
        get {
            return layout.GetString("projectile");
        }
    }
    private float _distance {
        get {
            return layout.GetInt("distance") * 0.01f;
        }
    }

    private int _attackFXID = -1;//当确认攻击后播放的effect对应的ID号

    private float _hitDelay {
        get {
            return layout.GetInt("hitDelay") * 0.01f;
        }
    }

    private bool _canExcute;

    public bool canExcute {
        get {
            return _canExcute;
        }
    }
    private void _Shoot(List<Hero> targets) {
        // Only a positive id counts as a live effect. It is reset to -1 so a second _Shoot in the
        // same attack does not remove it again.
        if (_attackFXID > 0) {
            MatchManager.instance.PushFrameData(new FFXDie(_attackFXID));
            _attackFXID = -1;
        }
        StartCoroutine(_OnFX(targets));
    }

    private IEnumerator _OnFX(List<Hero> targets) {
        foreach (var tTarget in targets) {
            Hero target = ConfirmTarget(tTarget);
            if (target == null) {
                // A target that ConfirmTarget rejects ends the volley, so later targets in the
                // list get no projectile.
                break;
            }
            if (target.state != HeroState.DIE) {
                //创建一个弩箭
                var mo = _BuildMFX(projectile);
                MatchManager.instance.AddMatchObject(mo);
                mo.position = mHero.matchObject.position;
                //设置弩箭飞行
                var liner = mo.AddComponent<Liner>();
                liner.Init(this);
                //设置弩箭飞行路线
                if (_distance > 0) {
                    int flag = 1;
                    if (!mHero.isFacingRight) {
                        flag = -1;
                    }
                    Vector3 targetPos = mHero.position;
                    targetPos.x += flag * _distance;
                    // The last argument is the charge as a percent of maxJuqiTime, with a floor of
                    // 100. With maxJuqiTime 300, 1.5 s of charge gives 150 * 100 / 300 = 50, and
                    // 0.5 s is clamped to 100 and gives 33.
                    liner.MoveTo(target, targetPos, _flySpeed, (int)(Mathf.Clamp(_passedTime * 100, 100, maxJuqiTime) * 100 / maxJuqiTime));
                } else {
                    liner.MoveTo(target, true, _flySpeed, (int)(Mathf.Clamp(_passedTime * 100, 100, maxJuqiTime) * 100 / maxJuqiTime));
                }
                //给applyInterval时间
                yield return StartCoroutine(this.WaitForSuperAction(_applyInterval, true));
                if (forceQuit) {
                    break;
                }
            }
        }

        yield break;
    }
    /// <summary>
    /// 攻击动作
    /// </summary>
    /// <param name="targets">被攻击者</param>
    protected override IEnumerator Attack(List<Hero> targets) {
        _canExcute = false;
        _passedTime = 0;
        _SuperActionPause(targets);
        //播放Prepare动画
        mHero.SetAnimation(mPrepareAniamtion, false);
        mHero.fxactive = true;
        //直到玩家点击攻击
        while (!_canExcute && mHero.state != HeroState.DIE && targets.Exists(h => h.state != HeroState.DIE)) {
            //循环
            yield return StartCoroutine(this.WaitForSuperAction(0.1f, false));
            //暂停已经被破坏
            _passedTime += 0.1f;
            // The check is in hundredths, so with maxJuqiTime 300 charging ends once _passedTime
            // goes past 3.0.
            if (_passedTime * 100 > maxJuqiTime || forceQuit) {
                _canExcute = true;
            }
        }
        // Releases only when the charge ended through the flag. The delayed _Shoot and the release
        // animation then run side by side.
        if (mHero.state != HeroState.DIE && _canExcute) {
            //启动fx协程
            StartCoroutine(this.WaitForSuperAction(_fxDelay, _Shoot, targets, true));
            //播放释放animation
            yield return StartCoroutine(this.WaitForSuperAction(mHero.SetAnimation(mHeroAnimation, false), true));
            mHero.fxactive = false;
            // After a force-quit, _Shoot is also called directly here.
            if (forceQuit) {
                _Shoot(targets);
            }
        } else if (mHero.isMyHeroAlive && mHero.isOppHeroAlive) {
            mHero.fxactive = false;
            _Shoot(targets);
        }
    }

    protected override IEnumerator _PlayAttackFX(List<Hero> targets) {
        // Stores the FX id so _Shoot can remove it when the projectiles launch. Nothing is stored
        // if the action was force-quit during the delay.
        yield return StartCoroutine(this.WaitForSuperAction(_attackFXDelay, true));
        if (!forceQuit) {
            _attackFXID = mHero.AddHeroFX(attackFX, EffectPos.START, null, true, false);
        }
    } 

    /// <summary>
    /// Called from outside to end charging. Attack sees the flag on its next 0.1-second tick.
    /// </summary>
    public void Excute() {
        _canExcute = true;
    }
}
