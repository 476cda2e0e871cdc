/*
 * For lifeTime, shows fx and force-quits the hero's current action if that action allows
 * silencing. A newer instance from the same actor replaces an older one.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(Hero))]
public class Silenced : StateEffect {
    public string fx;
    public float lifeTime = 2;

    protected override void _Start() {
        base._Start();
        var effects = GetComponents<Silenced>();
        foreach (var item in effects) {
            if (item != this && item.actor == actor) {
                MatchBehavior.Destroy(item);
            }
        }
        AddPersistentFX(fx, actor, false);
        StartCoroutine(Wake());
        //强制中断行为
        if (mHero.mAction != null && mHero.mAction.canBeSilended) {
            mHero.mAction.forceQuit = true;
        }
    }
    private IEnumerator Wake() {
        yield return WaitForSuperAction.Do(this, lifeTime);
        //还原行为强制中断
        if (mHero.mAction != null && mHero.mAction.canBeSilended){
            mHero.mAction.forceQuit = false;
        }
        MatchBehavior.Destroy(this);
    }
    public override HeroState Change(HeroState state) {
        return state;
    }
}
