/*
 * Marks the hero as immune to the damage kinds that its IsImunity overloads answer for. It shows a
 * persistent fx and, with a positive lifeTime, removes itself after that time unless the hero is
 * dead by then. Change takes the health change by reference and leaves it unchanged here, for
 * subclasses to override.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using SA.Common.Models;

public class ImunityArmor : HeroEffect
{
    public Hero actor;

    public float lifeTime = 2;

    public bool isTriggerOnDie;

    public string fx;

    public bool isMagic = true;

    public bool isPhy;

    public bool isNoDuration;

    public int[] extImunity;

    protected override void _Start()
    {
        base._Start();
        AddPersistentFX(fx, actor, true);
        if (lifeTime > 0)
        {
            StartCoroutine(Wake());
        }
    }

    private IEnumerator Wake()
    {
        yield return WaitForSuperAction.Do(this, lifeTime);
        if (mHero.state != HeroState.Dead)
        {
            MatchBehavior.Destroy(this);
        }
    }

    public bool IsImunity(ImunityType imunityType)
    {
        switch (imunityType)
        {
            case ImunityType.Magic:
                return isMagic;
            case ImunityType.Phy:
                return isPhy;
            case ImunityType.NoDuration:
                return  isNoDuration;
            default:
                return false;
        }
    }

    public bool IsImunity(ImunityTypeExt imunityType)
    {
        if (extImunity != null)
        {
            // An array holding only the value 99 answers true for every type. Otherwise the type's
            // integer must appear in the array, and a null array answers false.
            if (extImunity.Length == 1 && extImunity[0] == 99)
            {
                return true;
            }
            return Array.Exists(extImunity, it => it == (int)imunityType);
        }
        else
        {
            return false;
        }
    }

    public bool IsSameWith(ImunityArmor armor)
    {
        return actor == armor.actor;
    }

    public virtual void Change(ref int deltaHealth, Hero attacker = null, bool isMagic = false)
    {
    }
}
