/*
 * Net effect: tints the hero with color unless it is white and shows a persistent effect. It
 * removes itself after lifeTime, and removal restores the color.
 */
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 束缚
/// </summary>
public class Netted : StateEffect {

    public string fx;

    public UnityEngine.Color color;

    private ActionByDamageType _adt;

    public float magicDamageRate = 2;

    public float lifeTime = 2;//持续时间


    protected override void _Start() {
        base._Start();
        // Only one Netted per source actor is kept.
        List<Netted> nets = GetComponents<Netted>();
        foreach (var net in nets) {
            if (net != this && net.actor == actor)
                Destroy(net);
        }
        // White means no tint, and the same check decides the reset in _Destroy.
        if (color != UnityEngine.Color.white)
            mHero.SetAnimationColor(color);
        AddPersistentFX(fx, actor, true);

        StartCoroutine(Wake());

    }



    IEnumerator Wake() {
        yield return WaitForSuperAction.Do(this, lifeTime);
        Destroy(this);
    }



    /// <summary>
    /// States pass through unchanged, so the net alone does not change the hero's state.
    /// </summary>
    public override HeroState Change(HeroState state) {
        return state;
    }

    protected override void _Destroy() {
        _isAliving = false;
        if (color != UnityEngine.Color.white)
            mHero.ResetAnimationColor();
        if (_adt != null)
            Destroy(_adt);
        base._Destroy();

    }
}
