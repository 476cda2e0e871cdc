/*
 * Pushes each target by a layout-set offset and then applies the action's effect to it. Attack
 * schedules _OnFX after the fx delay and plays the caster's animation. _OnFX removes duplicate
 * targets and starts _ApplyFX. _ApplyFX attaches a Repel mover to each target, applies the effect
 * once the move time passes, and waits the apply interval before moving to the next target.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

/// <summary>
/// 后推
/// </summary>
public class RepelAction : HeroAction {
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

    public string fx {
        get {
            return layout.GetString("fx");
        }
    }

    public Vector3 distance {
        get {
            return layout.GetVector3("distance");
        }
    }

    private float _moveTime {
        get {
            return layout.GetInt("moveTime") * 0.01f;
        }
    }
    private float _waitTime {
        get {
            return layout.GetInt("waitTime") * 0.01f;
        }
    }

    /// <summary>
    /// 攻击动作
    /// </summary>
    /// <param name="targets">被攻击者</param>
    protected override IEnumerator Attack(List<Hero> targets) {
        //启动fx协程
        StartCoroutine(this.WaitForSuperAction(_fxDelay, _OnFX, targets, true));

        //暂停
        _SuperActionPause(targets);

        yield return StartCoroutine(this.WaitForSuperAction(mHero.SetAnimation(mHeroAnimation, false), true));
    }
    private void _OnFX(List<Hero> targets) {
        // Duplicates are dropped, keeping first occurrences in their original order. The error is
        // only logged, and the reduced list is still used.
        List<Hero> _targets = new List<Hero>();
        foreach (var item in targets) {
            if (!_targets.Contains(item)) {
                _targets.Add(item);
            }
        }
        if (targets.Count != _targets.Count) {
            Debug.LogError("错误：AssaultTarget不能对同一英雄多重施法");
        }
        StartCoroutine(_ApplyFX(_targets));
    }
    private IEnumerator _ApplyFX(List<Hero> targets) {
        foreach (var tTarget in targets) {
            Hero target = ConfirmTarget(tTarget);
            if (target == null) {
                break;
            }

            target.AddHeroFX(fx, EffectPos.START, null, true, false);
            Vector3 moveDistance = distance;
            // The layout offset is negated for targets with isMine set, so the push points the
            // other way for that side.
            if (target.isMine) {
                moveDistance = -distance;
            }

            Repel effect = target.matchObject.AddComponent<Repel>();
            effect.Init(this);
            effect.Do(target.matchObject.position + moveDistance, _moveTime, _waitTime);

            // This call is started but not awaited. The effect lands at the end of the move while
            // the loop goes on to its own wait.
            StartCoroutine(this.WaitForSuperAction(_moveTime, ApplyEffect, target, false));

            //给applyInterval时间
            yield return StartCoroutine(this.WaitForSuperAction(_applyInterval, true));
            if (forceQuit) {
                break;
            }
        }
        yield break;
    }
}
