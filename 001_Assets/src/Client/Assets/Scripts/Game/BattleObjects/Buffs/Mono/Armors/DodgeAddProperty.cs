/*
 * Adds addAmount energy to the hero whenever Change sees a health change of exactly zero, and
 * returns the value unchanged. A second instance for the same actor and property type adds its
 * amount to the first and removes itself. A positive lifeTime removes the effect after that time.
 */
using System.Collections.Generic;
using UnityEngine;
using SA.Common.Models;

public class DodgeAddProperty : DefendEffect
{
    public Hero actor;

    public string addFx;

    public int addAmount;

    public float lifeTime;

    public HeroProperty propertyType;


    public DodgeAddProperty()
    {
    }

    protected override void _Start()
    {
        base._Start();
        List<DodgeAddProperty> tempArmors = GetComponents<DodgeAddProperty>();
        foreach (DodgeAddProperty armor in tempArmors)
        {
            if (armor != this && IsSameWith(armor))
            {
                armor.addAmount += addAmount;
                MatchBehavior.Destroy(this);
                return;
            }
        }
        AddPersistentFX(addFx, actor);
        if (lifeTime > 0)
        {
            StartCoroutine(_Wake());
        }
    }

    private System.Collections.IEnumerator _Wake()
    {
        yield return WaitForSuperAction.Do(this, lifeTime);
        MatchBehavior.Destroy(this);
    }

    public virtual bool IsSameWith(DodgeAddProperty armor)
    {
        return actor == armor.actor && armor.propertyType == propertyType;
    }

    public override int Change(int deltaHealth, Hero attacker = null, bool isMagic = false)
    {
        if (deltaHealth == 0)
        {
            Occur();
            // Only Energy is handled here. Other property types still call Occur but add nothing.
            switch (propertyType)
            {
                case HeroProperty.Energy:
                    mHero.energy += addAmount;
                    break;
            }
        }
        return deltaHealth;
    }
}
