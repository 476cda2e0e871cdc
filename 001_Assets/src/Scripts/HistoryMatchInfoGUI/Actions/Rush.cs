/*
 * Dashes the caster to the first target, sets the two heroes apart at a fixed separation, grants a
 * temporary attack-speed boost and applies the action's effect. Attack schedules _OnFX with
 * targets[0] after the fx delay. RushToEnemy then moves the caster frame by frame, keeping a
 * CannotAction effect on it until the heroes are placed.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class Rush : HeroAction {

    private float _fxDelay {
        get {
            return layout.GetInt("fxDelay") * 0.01f;
        }
    }
    private float _speed {
        get {
            return layout.GetInt("speed") * 0.01f;
        }
    }
    private float _separationDistance {
        get {
            return layout.GetInt("separationDistance") * 0.01f;
        }
    }
    private float _accelerateLifeTime {
        get {
            return layout.GetInt("accelerateLifeTime") * 0.01f;
        }
    }
    public int accelerateVaule {
        get {
            return layout.GetInt("accelerateVaule");
        }
    }

    /// <summary>
    /// 攻击动作
    /// </summary>
    /// <param name="targets">被攻击者</param>
    protected override IEnumerator Attack(List<Hero> targets) {
        //启动fx协程
        StartCoroutine(this.WaitForSuperAction(_fxDelay, _OnFX, targets[0], true));

        //暂停
        _SuperActionPause(targets);

        yield return StartCoroutine(this.WaitForSuperAction(mHero.SetAnimation(mHeroAnimation, false), true));
    }

    private void _OnFX(Hero target) {
        StartCoroutine(RushToEnemy(target));
    }

    private IEnumerator RushToEnemy(Hero target) {
        Hero tTarget = ConfirmTarget(target);
        // If ConfirmTarget rejects the target, the whole dash and the effect are skipped.
        if (tTarget != null) {
            //用行动中断器阻止英雄进行强行终止行动
            CannotAction invincible = mHero.AddEffect<CannotAction>();
            Vector3 v = mHero.matchObject.position;
            float time = 0;
            // Runs until the caster is within 1 unit of the target's current x. Frames where the
            // caster is dead or any action is pausing move nothing.
            while (Mathf.Abs(v.x - tTarget.matchObject.position.x) > 1) {
                if (mHero.state != HeroState.DIE && !HeroAction.isAnyPausing) {
                    time += MatchManager.instance.deltaTime;
                    // The step grows each frame because time accumulates. With _speed 0.5 and
                    // deltaTime 0.02, the steps are 0.01, 0.02, 0.03 and so on.
                    v.x = Mathf.MoveTowards(v.x, tTarget.matchObject.position.x, _speed * time);
                    mHero.matchObject.position = v;
                }
                yield return null;
            }

            Vector3 myFinalPos;
            Vector3 enemyFinalPos;
            // The caster ends up _separationDistance behind the meeting point, measured against
            // its facing, and the target ends up the same distance beyond it.
            if (mHero.isFacingRight) {
                myFinalPos = v - _separationDistance * Vector3.right;
                enemyFinalPos = v + _separationDistance * Vector3.right;
            } else {
                myFinalPos = v + _separationDistance * Vector3.right;
                enemyFinalPos = v - _separationDistance * Vector3.right;
            }
            mHero.matchObject.position = myFinalPos;


            // A target whose ImunityArmor reports PABODY immunity keeps its position.
            bool isPaBody = false;
            List<ImunityArmor> ias = target.GetComponents<ImunityArmor>();
            for (int i = 0; i < ias.Count; i++) {
                isPaBody = isPaBody || ias[i].IsImunity(ImunityTypeExt.PABODY);
            }

            if (!isPaBody) {
                tTarget.matchObject.position = enemyFinalPos;
            }

            MatchBehavior.Destroy(invincible);

            // Attack speed changes by accelerateVaule for _accelerateLifeTime seconds. The change
            // lasts one turn and ends if the caster dies.
            var attackSpdEffect = mHero.AddEffect<HeroPropertyEffect>();
            attackSpdEffect.lifeTime = _accelerateLifeTime;
            attackSpdEffect.property = HeroProperty.ATTACKSPD;
            attackSpdEffect.value = accelerateVaule;
            attackSpdEffect.isDestroyWhenHeroDie = true;
            attackSpdEffect.isOneTurn = true;
            attackSpdEffect.actor = mHero;

            //do action to target
            ApplyEffect(tTarget);
        }
    }
}
