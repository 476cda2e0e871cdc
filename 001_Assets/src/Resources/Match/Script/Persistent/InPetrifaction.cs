/*
 * Petrification: makes the hero Stiff, stops its animation and tints it for time seconds. It
 * restores Normal and the animation speed when no other live petrification remains.
 */
using System.Collections.Generic;
using UnityEngine;

public class InPetrifaction : StateEffect {

    public string fx;

    /// <summary>
    /// The default tint is non-zero, so a color change applies unless HSV is set to zero.
    /// </summary>
    public UnityEngine.Vector3 HSV = Vector3.down * 100;
    public float time = 1;//持续时间

    protected override void _Start() {
        base._Start();
        List<InPetrifaction> ips = GetComponents<InPetrifaction>();
        foreach (var ip in ips) {
            if (ip != this && ip.actor == actor)
                Destroy(ip);
        }
        AddPersistentFX(fx, actor);

        WaitForSuperAction.Do(this, time, _Wake);
        mHero.state = Change(HeroState.Stiff);

        mHero.SetAnimationTimeScale(0);
        if(HSV != Vector3.zero)
            mHero.SetAnimationHSV(HSV);
        // Unlike Frozen, any current action is interrupted, even when the hero applied this
        // itself.
        if (mHero.mAction != null) {
            mHero.mAction.forceQuit = true;
        }
    }

    void _Wake() {
        Destroy(this);
    }


    public override HeroState Change(HeroState state) {
        if (!_isAliving)
            return state;
        if (state == HeroState.Normal || state == HeroState.Oneshot || state == HeroState.Prepare) {
            return HeroState.Stiff;
        }
        return state;
    }

    protected override void _Destroy() {
        // Cleared first so this instance no longer counts as alive in other checks or in Change.
        _isAliving = false;
        bool otherPetrified = false;
        List<InPetrifaction> others = GetComponents<InPetrifaction>();
        foreach (var ip in others) {
            if (ip != this && ip.isAlive)
                otherPetrified = true;
        }
        if (mHero.state != HeroState.Dead && !otherPetrified) {
            mHero.state = HeroState.Normal;
            mHero.ResetAnimationTimeScale();
        }
        // The tint is reset even if another petrification stays active.
        if (HSV != Vector3.zero)
            mHero.ResetAnimationHSV();

        base._Destroy();
    }
}
