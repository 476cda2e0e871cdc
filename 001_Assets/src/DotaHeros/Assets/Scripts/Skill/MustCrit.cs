/*
 * Grants forced crits that merge per actor. A new MustCrit on a hero that already has one from the
 * same actor adds its count to the old one and removes itself; otherwise it may expire after
 * lifeTime seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MustCrit : HeroEffect
{
    int _critTimes = 0;
    public int critTimes
    {
        get
        {
            // Each read consumes one, because it returns the current count and then lowers it. In
            // the merge below, reading 2 and adding 3 leaves 5, since the setter overwrites the
            // lowered value.
            return this._critTimes--;
        }
        set
        {
            this._critTimes = value;
        }
    }

    public Hero actor;

    public float lifeTime;

    public float shake;

    public float duration;

    public float interval;

    protected override void _Start()
    {
        base._Start();
        List<MustCrit> mcs = this.GetComponents<MustCrit>();
        foreach(MustCrit mc in mcs)
        {
            if(mc != this && IsSameWith(mc))
            {
                mc.critTimes += this._critTimes;
                Destroy(this);
                return;
            }
        }

        if(this.lifeTime > 0)
        {
            StartCoroutine(this._Wake());
        }
    }


    IEnumerator _Wake()
    {
        yield return WaitForSuperAction.Do(this, this.lifeTime);
        Destroy(this);
    }

    public virtual bool IsSameWith(MustCrit armor)
    {
        return this.actor == armor.actor;
    }
}
