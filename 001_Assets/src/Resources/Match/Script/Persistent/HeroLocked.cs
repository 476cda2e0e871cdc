/*
 * Lock state: makes the hero Stiff for time seconds and interrupts its current action when another
 * hero applied it. It then returns the hero to Normal unless another HeroLocked is still attached.
 */
using System.Collections;
using System.Collections.Generic;

public class HeroLocked : StateEffect {

    public string fx;

    public float time = 1; //持续时间

    private bool isActive = true;

    protected override void _Start() {
        base._Start();
        // One HeroLocked per source actor; earlier ones from the same actor are destroyed.
        List<HeroLocked> hls = GetComponents<HeroLocked>();
        foreach (var hl in hls) {
            if (hl != this && hl.actor == actor)
                Destroy(hl);
        }

        AddPersistentFX(fx, actor);
        StartCoroutine(Wake());
        // Change turns only Normal, Oneshot and Prepare into Stiff; other states stay as they are.
        mHero.state = Change(HeroState.Stiff);
        if (mHero.mAction != null && actor != mHero) {
            mHero.mAction.forceQuit = true;
        }

    }

    protected override void _Destroy() {
        List<HeroLocked> hls = GetComponents<HeroLocked>();
        // Another HeroLocked still attached keeps the hero stiff.
        if (hls.Exists(s => !(s == this))) {

        } else {
            if (mHero.state != HeroState.Dead) {
                mHero.state = HeroState.Normal;
            }
        }
        base._Destroy();

    }

    IEnumerator Wake() {
        yield return WaitForSuperAction.Do(this, time);
        isActive = false;
        Destroy(this);
    }

    public override HeroState Change(HeroState state) {
        if (!isActive)
            return state;
        if (state == HeroState.Normal || state == HeroState.Oneshot || state == HeroState.Prepare) {
            return HeroState.Stiff;
        }
        return state;
    }

}
