/*
 * Scales each hit by the target's current or missing health, before the normal Damage handling.
 */
using UnityEngine;

public class DamageByHealth : Damage
{
    public bool isInversely { get { return layout.GetBool("isInversely"); } }
    public int baseMagnify { get { return layout.GetInt("baseMagnify"); } }
    public int magnifyByLv { get { return layout.GetInt("magnifyByLv"); } }

    /// <summary>
    /// Ten-thousandths: 5000 plus 0 gives 0.5.
    /// </summary>
    private float magnify { get { return (baseMagnify + magnifyByLv * mHeroAction.levelIndex) / 10000.0f; } }

    protected override int _ApplyDamage(Hero attacker, Hero target, int deltaHealth)
    {
        // deltaHealth <= 0
        if (deltaHealth != 0)
        {
            if (isInversely)
            {
                // Missing-health scaling: -100 at magnify 0.5 on a target at 400 of 1000 gives
                // -100 - 30 = -130. The other branch would give -120.
                deltaHealth = (int)(deltaHealth + deltaHealth * magnify * (target.maxHealth - target.health) / target.maxHealth);
            }
            else
            {
                deltaHealth = (int)(deltaHealth + deltaHealth * magnify * target.health / target.maxHealth);
            }
        }

        // The rescaled value drives stagger, lifesteal, energy and the displayed number.
        return base._ApplyDamage(attacker, target, deltaHealth);
    }
}
