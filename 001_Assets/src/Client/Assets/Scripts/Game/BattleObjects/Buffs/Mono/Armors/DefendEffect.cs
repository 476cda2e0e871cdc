/*
 * Base for effects whose Change may alter an incoming health change.
 */
using UnityEngine;
using SA.Common.Models;

public abstract class DefendEffect : HeroEffect
{
    
    public abstract int Change(int deltaHealth, Hero attacker = null, bool isMagic = false);
}
