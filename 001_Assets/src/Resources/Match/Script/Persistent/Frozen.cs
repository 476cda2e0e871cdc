/*
 * Freeze state: makes the hero Stiff, stops its animation and can tint or hide it, then destroys
 * itself after lifeTime. The hero is restored only when no other live Frozen remains.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 冻结
/// </summary>
public class Frozen : StateEffect {

    public string fx;
    public bool hideObject;
    public float lifeTime = 2; //冰冻时间
    public UnityEngine.Vector3 HSV = UnityEngine.Vector3.zero;

    protected override void _Start() {
        base._Start();
        // Replaces any earlier freeze from the same actor.
        List<Frozen> fs = GetComponents<Frozen>();
        foreach (var f in fs) {
            if (f != this && f.actor == actor)
                Destroy(f);
        }
        AddPersistentFX(fx, actor);

        // _Wake runs after lifeTime and destroys the component, which runs _Destroy.
        WaitForSuperAction.Do(this, lifeTime, _Wake);
        mHero.state = Change(HeroState.Stiff);

        // A time scale of 0 holds the animation still during the freeze.
        mHero.SetAnimationTimeScale(0);
        // A zero HSV means no tint is applied, and _Destroy uses the same check before resetting
        // color.
        if (HSV != Vector3.zero)
            mHero.SetAnimationHSV(HSV);
        if (mHero.mAction != null && actor != mHero) {

            // Interrupting a super action shows floating text over the hero.
            if (mHero.mAction.isSuperAction)
                MatchManager.instance.PushFrameData(new FFloatText(mHero, FloatTextType.none, "floating_text_forcequit"));

            mHero.mAction.forceQuit = true;
        }

        if (hideObject)
            mHero.SetAnimationActive(false);

    }



    protected virtual void _Wake() {
        Destroy(this);
    }

    public override HeroState Change(HeroState state) {
        if (!isAlive)
            return state;
        if (state == HeroState.Normal || state == HeroState.Oneshot || state == HeroState.Prepare) {
            return HeroState.Stiff;
        }
        return state;
    }

    protected override void _Destroy() {
        // Marked not alive first, so it no longer counts in other Frozen checks and its Change
        // passes states through.
        _isAliving = false;
        if (HSV != Vector3.zero)
            mHero.ResetAnimationColor();
        bool otherFrozen = false;
        List<Frozen> others = GetComponents<Frozen>();
        foreach (var f in others) {
            if (f != this && f.isAlive)
                otherFrozen = true;
        }
        // Any other live Frozen keeps the hero stiff, hidden and with its animation stopped.
        if (mHero.state != HeroState.Dead && !otherFrozen) {
            if (hideObject)
                mHero.SetAnimationActive(true);
            mHero.state = HeroState.Normal;
            mHero.ResetAnimationTimeScale();
        }
        base._Destroy();
    }
}
