/*
 * For lifeTime, the hero becomes immune to physical damage, and a rate armor using magicDamageRate
 * applies to magic damage. The hero can also be tinted with color. Three companion effects are
 * added; only ActionByDamageType is removed in _Destroy, and the other two are given lifeTime of
 * their own.
 */
using UnityEngine;
using System.Collections;

public class Senescence : StateEffect {

    public string fx;
    public Color color;
    public float lifeTime = 2;
    public float magicDamageRate = 2;

    private ActionByDamageType _adt;

    protected override void _Start() {
        base._Start();
        // A newer instance from the same actor replaces an older one.
        var effects = GetComponents<Senescence>();
        foreach (var item in effects) {
            if (item != this && item.actor == actor) {
                MatchBehavior.Destroy(item);
            }
        }

        ImunityArmor ia = mHero.AddEffect<ImunityArmor>();
        ia.lifeTime = lifeTime;
        ia.isMagic = false;
        ia.isPhy = true;
        ia.actor = actor;

        // This effect has no lifetime set here, so _Destroy removes it through _adt.
        _adt = mHero.AddEffect<ActionByDamageType>();
        _adt.isMagicLegal = true;
        _adt.isPhyLegal = false;

        RateArmor ra = mHero.AddEffect<RateArmor>();
        ra.rate = magicDamageRate;
        ra.lifeTime = lifeTime;
        ra.fxPos = fxPos;
        ra.actor = mHero;
        ra.influentMagic = true;
        ra.influentPhy = false;

        // White means no tint, so the color is neither set here nor reset on destroy.
        if(color != Color.white) {
            mHero.SetAnimationColor(color);
        }

        AddPersistentFX(fx, actor, false);
        StartCoroutine(Wake());
    }
    private IEnumerator Wake() {
        yield return WaitForSuperAction.Do(this, lifeTime);
        MatchBehavior.Destroy(this);
    }

    public override HeroState Change(HeroState state) {
        return state;
    }

    protected override void _Destroy() {
        _isAliving = false;

        if (color != Color.white) {
            mHero.ResetAnimationColor();
        }
        if(_adt != null){
            MatchBehavior.Destroy(_adt);
        }

        base._Destroy();
    }
}
