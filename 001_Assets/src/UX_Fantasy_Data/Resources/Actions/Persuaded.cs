/*
 * Marks the hero with isMeiHuo, turns it for lifeTime and force-quits its current action. A newer
 * instance from the same actor replaces an older one.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(Hero))]
public class Persuaded : StateEffect {

    public string fx;
    public float lifeTime = 2;

    private bool isActive = true;

    protected override void _Start() {
        mHero.isMeiHuo = true;
        mHero.TurnFace(true);
        base._Start();
        var effects = GetComponents<Persuaded>();
        foreach(var item in effects){
            if(item != this && item.actor == actor){
                // Cleared before destroying so the old instance's _Destroy does not undo the flag
                // and facing that the new one just set.
                item.isActive = false;
                MatchBehavior.Destroy(item);
            }
        }
        AddPersistentFX(fx, actor, false);
        StartCoroutine(Wake());
        if (mHero.mAction != null) {
            mHero.mAction.forceQuit = true;
        }
    }
    private IEnumerator Wake() {
        yield return WaitForSuperAction.Do(this, lifeTime);
        isActive = false;
        mHero.isMeiHuo = false;
        mHero.TurnFace(true);
        MatchBehavior.Destroy(this);
    }
    public override HeroState Change(HeroState state) {
        return state;
    }
    protected override void _Destroy() {
        // isActive makes the reset run once, whether the effect ends through Wake or is destroyed
        // early.
        if (isActive) {
            isActive = false;
            mHero.isMeiHuo = false;
            mHero.TurnFace(true);
        }
        base._Destroy();
    }
}
