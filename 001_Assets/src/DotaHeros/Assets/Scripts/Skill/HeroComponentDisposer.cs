/*
 * Keeps another component on a hero for a limited time. It shows an optional persistent effect
 * from actor, then after time seconds, or earlier if the hero dies, destroys itself and takes the
 * given component with it in _Destroy.
 */
using UnityEngine;
using System.Collections;

public class HeroComponentDisposer : HeroEffect
{
    public string fx;
    public MatchBehavior component;
    public Hero actor;
    public float time = 1f;

    protected override void _Start()
    {
        base._Start();
        this.mHero.die += this.mHero_die;
        AddPersistentFX(fx, actor);

        StartCoroutine(Wake());
    }

    void mHero_die()
    {
        Destroy(this);
    }

    IEnumerator Wake()
    {
        yield return WaitForSuperAction.Do(this, time);
        Destroy(this);
    }

    protected override void _Destroy()
    {
        Destroy(component);
        this.component = null;
        this.mHero.die -= this.mHero_die;
        base._Destroy();
    }
}
