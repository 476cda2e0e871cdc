/*
 * Rescales each hit by the first distanceDamages band that contains the x distance between
 * attacker and target.
 */
using UnityEngine;

public class DamageBytOppDistance : Damage
{
    public DistanceDamage[] distanceDamages { get { return layout.GetDistanceDamages("distanceDamages"); } }

    protected override int _ApplyDamage(Hero attacker, Hero target, int deltaHealth)
    {
        // Skipped when either hero has no matchObject.
        if (deltaHealth != 0 && attacker.matchObject != null && target.matchObject != null)
        {
            // Band ends are hundredths of a unit and inclusive: 100 to 300 covers distances 1.0 to
            // 3.0.
            DistanceDamage dd = System.Array.Find(distanceDamages, it => it.lowerDistancePercentage * 0.01f <= Mathf.Abs(attacker.matchObject.position.x - target.matchObject.position.x) && Mathf.Abs(attacker.matchObject.position.x - target.matchObject.position.x) <= it.upperDistancePercentage * 0.01f);
            
            if (dd != null)
            {
                // descPercent 80 turns -100 into -80.
                deltaHealth = (int)(dd.descPercent * 0.01 * deltaHealth);
            }
        }

        return base._ApplyDamage(attacker, target, deltaHealth);
    }
}
