/*
 * Effects that repeat on a timer. DurationEffect runs _DoEffect at once and then every interval
 * seconds until time has been covered, and then destroys itself. OnCure adds cure to the hero's
 * health on each tick unless the hero is dying.
 */
using UnityEngine;
using System.Collections;

public abstract class DurationEffect : HeroEffect
{
    public float interval = 1;
    public float time = 1;

    public Hero actor;
    private float _time = 0;
    public string fx;
    public bool isDestroyWhenHeroDie = false;
    protected override void _Start()
    {
        base._Start();
        if (!string.IsNullOrEmpty(fx))
        {
            AddPersistentFX(fx, actor);
        }
        StartCoroutine(_OnDurationEffect());

        this.mHero.die += this._OnDestroyWhenHeroDid;
        if (actor != null)
        {
            this.actor.die += this._OnDestroyWhenHeroDid;
        }
    }

    /// <summary>
    /// The owner's own death already destroys the effect through HeroEffect's flag, so this setting
    /// mostly decides whether the actor's death ends it.
    /// </summary>
    void _OnDestroyWhenHeroDid()
    {
        if (isDestroyWhenHeroDie)
        {
            Destroy(this);
        }
        else
        {
            return;
        }
    }

    IEnumerator _OnDurationEffect()
    {
        // Example: time 3 and interval 1 give three ticks, at 0, 1 and 2 seconds. interval must be
        // positive for _time to reach time.
        while (_time < time)
        {
            Occur();
            _DoEffect();
            _time += interval;
            yield return WaitForSuperAction.Do(this, interval);
        }
        Destroy(this);
    }

    protected abstract void _DoEffect();
}

public class OnCure : DurationEffect
{
    public int cure = 10;

    protected override void _DoEffect()
    {
        if (mHero.state != HeroState.Dying)
        {
            mHero.health += cure;
            mHero.ShowAddHealth(cure);
        }          
    }
}
