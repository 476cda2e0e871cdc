/*
 * Exile state: holds the hero in the Exiled state for lifeTime and can hide its animation.
 * Afterwards it sets the hero back to Normal once no other Exiled component is left.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 流放
/// </summary>
[RequireComponent(typeof(Hero))]
public class Exiled : StateEffect {

    public string fx;

    public float lifeTime = 2; //流放时间
    public bool hideObject = true;
    public bool isActive = true;

    protected override void _Start() {
        base._Start();
        // Keeps one Exiled per source actor by destroying older ones from the same actor.
        List<Exiled> exs = GetComponents<Exiled>();
        foreach (var ex in exs) {
            if (ex != this && ex.actor == actor)
                Destroy(ex);
        }
        mHero.state = Change(HeroState.Exiled);
        // The current action is interrupted only when another hero applied the exile.
        if (mHero.mAction != null && actor != mHero) {
            mHero.mAction.forceQuit = true;
        }
        //创建表现
        AddPersistentFX(fx, actor);
        if (hideObject)
            mHero.SetAnimationActive(false);

        StartCoroutine(Wake());


    }

    IEnumerator Wake() {
        yield return WaitForSuperAction.Do(this, lifeTime);
        // Clearing isActive first makes Change pass states through while the component is torn
        // down.
        isActive = false;
        Destroy(this);
    }

    public void MyDestroy() {
        isActive = false;
        Destroy(this);
    }

    public override HeroState Change(HeroState state) {
        if (!isActive)
            return state;
        if (state == HeroState.Normal || state == HeroState.Oneshot || state == HeroState.Prepare) {
            return HeroState.Exiled;
        }
        return state;
    }

    protected override void _Destroy() {
        List<Exiled> exs = GetComponents<Exiled>();
        // While any other Exiled remains, the hero stays exiled and hidden.
        if (exs.Exists(s => !(s == this))) {

        } else {
            // A dead hero is not set back to Normal.
            if (mHero.state != HeroState.Dead) {
                if (hideObject)
                    mHero.SetAnimationActive(true);
                mHero.state = HeroState.Normal;
            }
        }

        base._Destroy();



    }

}
