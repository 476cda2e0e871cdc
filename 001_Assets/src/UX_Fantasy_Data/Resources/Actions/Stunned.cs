/*
 * Stuns a hero for time seconds. It sets state OTHER, force-quits the current action, can hide the
 * hero, and a newer instance from the same actor replaces an older one. While isActive, Change
 * maps normal, walk and idle to OTHER.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(Hero))]
public class Stunned : StateEffect {

    public bool hideHero;
    public string fx;
    public float time = 1;

    private bool isActive = true;

    protected override void _Start() {
        base._Start();
        var effects = GetComponents<Stunned>();
        foreach (var item in effects) {
            if (item != this && item.actor == actor) {
                MatchBehavior.Destroy(item);
            }
        }
        if (hideHero) {
            mHero.SetAnimationActive(false);
        }
        AddPersistentFX(fx, actor, false);
        mHero.state = Change(HeroState.OTHER);
        //强制中断行为
        if (mHero.mAction != null) {
            // Only a super action gets the force-quit float text, but any action is still
            // force-quit.
            if (mHero.mAction.isSuperAction) {
                MatchManager.instance.PushFrameData(new FFloatText(mHero,FloatTextType.FORCEQUIT,"floating_text_forcequit"));
            }
            mHero.mAction.forceQuit = true;
        }
        StartCoroutine(Wake());
    }

    protected override void _Destroy() {
        var effects = GetComponents<Stunned>();
        // State and visibility come back only when this is the last Stunned on the hero and the
        // hero is alive, so stuns from different actors overlap.
        if(!effects.Exists(s=>s != this)){
            if (mHero.state != HeroState.DIE) {
                mHero.state = HeroState.NORMAL;
                if (hideHero) {
                    mHero.SetAnimationActive(true);
                }
            }
        }
        base._Destroy();
    }
    private IEnumerator Wake() {
        yield return WaitForSuperAction.Do(this, time);
        // Cleared so Change passes states through once the stun has run its time.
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
}
