/*
 * Turns a hero into an inert egg that later revives it and fires a follow-up skill. _Start clears
 * energy and, 1.5 seconds later, _toEgg freezes the animation, shows the fx and starts listening
 * to every attack. Opposing attacks of the matching damage kind are parried until maxAttackNum is
 * exceeded, which sets health to 0. If the egg lasts lifeTime, _Wake restores health to healthy,
 * stuns nearby enemies after stunDelay, runs the action at nextSkill and destroys the effect.
 * While the effect is alive, Change keeps the hero out of the normal, walk and idle states.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Nirvana : StateEffect {

    public string fx;
    public float lifeTime = 2;
    public Vector3 HSV = Vector3.zero;
    public bool hideObject = false;
    public bool isMagic = false;
    public int maxAttackNum;
    public int healthy;
    public SkillPos nextSkill; 
    public float stunTime;
    /// <summary>
    /// Counts qualifying hits since the egg formed; it is compared with maxAttackNum.
    /// </summary>
    private int _attackNum;
    public string bornFx;
    public EffectPos bornFxPos;
    public float stunDelay;
    public float stunRadius;
    public string stunFx;
    public EffectPos stunFxPos;

    protected override void _Start() {
        base._Start();
        mHero.energy = 0;
        mHero.die += mHero_die;

        _dotaProxy.onCurrentOrderOver += _dotaProxy_onCurrentOrderOver;
        mHero.SetAnimation(HeroAnimation.IDLE, false);
        WaitForSuperAction.Do(this, 1.5f, _toEgg);
    }

    void mHero_die() {
        if (isDestroyOnHeroDie) {
            MatchBehavior.Destroy(this);
        }
    }

    /// <summary>
    /// If the order ends first, the hero revives at once with health set to healthy.
    /// </summary>
    void _dotaProxy_onCurrentOrderOver() {
        if (isDestroyOnOrderOver) {
            mHero.AddHeroFX(bornFx, bornFxPos, mHero, true, false);
            mHero.health = healthy;
            MatchBehavior.Destroy(this);
        }
    }
    void _toEgg() {
        AddPersistentFX(fx, actor, false);
        WaitForSuperAction.Do(this, lifeTime, _Wake);
        mHero.SetAnimationTimeScale(0);
        if(HSV != Vector3.zero) {
            mHero.SetAnimationHSV(HSV);
        }
        //强制中断行为
        if (mHero.mAction != null && actor != mHero) {
            mHero.mAction.forceQuit = true;
        }
        if (hideObject) {
            mHero.SetAnimationActive(false);
        }

        // Subscribed here rather than in _Start, so hits during the first 1.5 seconds are not
        // counted.
        Match.afterAnyAttack += HeroAction_afterAnyAttack;
    }

    void HeroAction_afterAnyAttack(Hero attacker, List<Hero> targets, HeroAction action) {
        // Counts only hits that come from the other side, include this hero, and carry a damage
        // effect whose isMagic equals this effect's isMagic. Attacks with no damage effect are
        // ignored.
        if (attacker.isRealMine != mHero.isRealMine && targets.Contains(mHero) && action.damageEffect != null && action.damageEffect.isMagic == isMagic) {
            this._attackNum++;
            // With maxAttackNum 3, the first three hits show a parry text and the fourth sets
            // health to 0.
            if (_attackNum <= maxAttackNum) {
                MatchManager.instance.PushFrameData(new FFloatText(mHero, FloatTextType.PARRY, -1, true));
            } else {
                mHero.health = 0;
                MatchBehavior.Destroy(this);
            }
        }
    }

    protected void _Wake() {
        mHero.AddHeroFX(bornFx, bornFxPos, mHero, true, false);
        mHero.health = healthy;
        StartCoroutine(this.burnEnermy());
        StartCoroutine(this.DoNextSkill());
        MatchBehavior.Destroy(this);
    }

    public IEnumerator DoNextSkill()
    {
        mHero.state = HeroState.NORMAL;
        // Runs the first action whose skillPos equals nextSkill.
        var action = mHero.actions.Find(a => { return a.skillPos == this.nextSkill; });

        var oppHeroes = new List<Hero>();
        Hero.allHeros.ForEach(h => {
            if (h.realTeamID != mHero.realTeamID) {
                oppHeroes.Add(h);
            }
        });

        action.Do();

        yield return null;
    }

    public IEnumerator burnEnermy()
    {

        yield return WaitForSuperAction.Do(this, stunDelay);
        var oppHeroes = new List<Hero>();
        Hero.allHeros.ForEach(h => {
            if (h.realTeamID != mHero.realTeamID) {
                oppHeroes.Add(h);
            }
        });

        for (var i = 0; i < oppHeroes.Count; i++) {
            // Range is measured on x only.
            if (Mathf.Abs(oppHeroes[i].position.x - mHero.position.x) < stunRadius) {
                var effect = oppHeroes[i].AddEffect<Stunned>();
                effect.actor = mHero;
                effect.fx = stunFx;
                effect.time = stunTime;
                effect.fxPos = stunFxPos;
            }
          
        }
    }

    public override HeroState Change(HeroState state) {
        if (!isAlive) {
            return state;
        }
        if (state == HeroState.NORMAL || state == HeroState.NATURALWALK || state == HeroState.IDLE) {
            return HeroState.OTHER;
        }
        return state;
    }

    protected override void _Destroy() {
        // Removing a handler that was never added is a no-op for C# events, so this also holds if
        // _toEgg never ran.
        Match.afterAnyAttack -= HeroAction_afterAnyAttack;
        mHero.die -= mHero_die;
        _dotaProxy.onCurrentOrderOver -= _dotaProxy_onCurrentOrderOver;
        _isAliving = false;
        if (HSV != Vector3.zero) {
            mHero.ResetAnimationColor();
        }
        // A dead hero keeps its state. Otherwise, visibility, the NORMAL state and the animation
        // speed are restored.
        if (mHero.state != HeroState.DIE) {
            if (hideObject) {
                mHero.SetAnimationActive(true);
            }
            mHero.state = HeroState.NORMAL;
            mHero.ResetAnimationTimeScale();
        }
        base._Destroy();
    }
}
