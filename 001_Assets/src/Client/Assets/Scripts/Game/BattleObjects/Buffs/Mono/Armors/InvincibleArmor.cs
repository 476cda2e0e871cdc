/*
 * Cancels damage from an attacker by kind, magic only by default. A new instance removes itself at
 * start if any other one is already on the hero.
 */
using UnityEngine;
using System.Collections.Generic;
using SA.Common.Models;

public class InvincibleArmor : DefendEffect
{

    public bool isPhyInvincible = false;

    public bool isMagicInvincible = true;
    protected override void _Start()
    {
        base._Start();

        List<InvincibleArmor> tempArmors = new List<InvincibleArmor>(GetComponents<InvincibleArmor>());
        foreach (InvincibleArmor armor in tempArmors)
        {
            if (armor != this)
            {
                MatchBehavior.Destroy(this);
                return;
            }
        }
    }

    public override int Change(int deltaHealth, Hero attacker = null, bool isMagic = false)
    {
        // Healing, and changes with no attacker, pass through unchanged.
        if (deltaHealth < 0 && attacker != null)
        {
            if ((isMagic && isMagicInvincible) || (!isMagic && isPhyInvincible))
            {
                deltaHealth = 0;
            }
        }
        return deltaHealth;
    }
}
