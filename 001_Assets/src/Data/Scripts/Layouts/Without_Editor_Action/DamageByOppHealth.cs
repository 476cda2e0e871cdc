/*
 * Rescales each hit by the first healthDamages entry whose health-percentage band contains the
 * target's current health.
 */
using UnityEngine;

public class DamageByOppHealth : Damage
{
	public HealthDamage[] healthDamages { get { return layout.GetHealthDamages("healthDamages"); } }

    protected override int _ApplyDamage(Hero attacker, Hero target, int deltaHealth)
    {
        if (deltaHealth != 0)
        {
            // The percentage is an integer, so 355 of 1000 is 35. Both band ends are inclusive,
            // and the first match in array order wins.
            HealthDamage hd = System.Array.Find(healthDamages, it => it.lowerHealthPercentage <= target.health * 100 / target.maxHealth && !(target.health * 100 / target.maxHealth > it.upperHealthPercentage));
            
            if (hd != null)
            {
                // ratio is a percentage: 150 turns -100 into -150. With no match, the hit is
                // unchanged.
                deltaHealth = deltaHealth * hd.ratio / 100;
                if (!string.IsNullOrEmpty(hd.floatText))
                {
                    // floatText is parsed as a number and shown over the owner.
                    MatchManager.instance.PushFrameData(new FFloatText(mHero, FloatTextType.Miss, (int)(float.Parse(hd.floatText)), false));
                }
            }
        }

        return base._ApplyDamage(attacker, target, deltaHealth);
    }
}
