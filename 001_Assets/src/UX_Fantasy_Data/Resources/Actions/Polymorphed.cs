/*
 * Swaps the hero's skeleton to polymorphedAnimation for lifeTime, keeps the hero out of the
 * normal, walk and idle states, and force-quits its current action. A newer instance from the same
 * actor replaces an older one.
 */
using UnityEngine;
using System.Collections;

public class Polymorphed : StateEffect {

    public string fx;
    public float lifeTime;
    public string polymorphedAnimation;
    private bool isActive = true;

    protected override void _Start() {
        base._Start();
        var effects = GetComponents<Polymorphed>();
        foreach (var item in effects) {
            if (item != this && item.actor == actor) {
                MatchBehavior.Destroy(item);
            }
        }
        StartCoroutine(Wake());
        // Change turns OTHER into OTHER while active, so the hero starts in OTHER.
        mHero.state = Change(HeroState.OTHER);
        mHero.SetAnimationSkeleton(polymorphedAnimation, actor);

        if (mHero.isFacingRight) {
            mHero.TurnFace(true);
        }
        //强制中断行为
        if (mHero.mAction != null) {
            mHero.mAction.forceQuit = true;
        }
    }
    private IEnumerator Wake() {
        yield return WaitForSuperAction.Do(this, lifeTime);
        if (mHero.isFacingRight) {
            mHero.TurnFace(true);
        }
        isActive = false;
        MatchBehavior.Destroy(this);
    }
    public override HeroState Change(HeroState state) {
        if (!isActive) {
            return state;
        }
        if (state == HeroState.NORMAL || state == HeroState.NATURALWALK || state == HeroState.IDLE) {
            return HeroState.OTHER;
        }
        return state;
    }

    protected override void _Destroy() {
        _isAliving = false;
        var effects = GetComponents<Polymorphed>();
        // The hero returns to NORMAL only when it is alive and no other Polymorphed remains, so
        // overlapping effects from different actors keep it locked.
        if (!effects.Exists(s => s != this)) {
            if (mHero.state != HeroState.DIE) {
                mHero.state = HeroState.NORMAL;
            }
        }
        // The skeleton is always reset; a dead hero is then set to the IDLE animation.
        mHero.ResetAnimationSkeleton();
        if (mHero.state == HeroState.DIE) {
            mHero.SetAnimation(HeroAnimation.IDLE, false);
        }
        base._Destroy();
    }
}
