/*
 * Records the hero's health, adds a persistent effect and removes itself after time seconds. It
 * never writes the hero's state itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 无敌
/// </summary>
[RequireComponent(typeof(Hero))]
public class Locked : StateEffect {

    public string fx;
    public float time = 1; //持续时间

    private int lastHealth;

    protected override void _Start() {
        base._Start();
        // Older Locked effects from the same actor are replaced.
        List<Locked> ls = GetComponents<Locked>();
        foreach (var l in ls) {
            if (l != this && l.actor == actor)
                Destroy(l);
        }
        lastHealth = mHero.health;


        AddPersistentFX(fx, actor);
        StartCoroutine(Wake());

    }


    IEnumerator Wake() {
        yield return WaitForSuperAction.Do(this, time);
        Destroy(this);
    }

    /// <summary>
    /// Only Prepare is turned into Stiff; every other state passes through.
    /// </summary>
    public override HeroState Change(HeroState state) {
        if (state == HeroState.Prepare)
            return HeroState.Stiff;
        return state;
    }

}
