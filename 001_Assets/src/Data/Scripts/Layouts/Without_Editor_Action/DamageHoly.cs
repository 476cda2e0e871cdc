/*
 * Damage that always takes the holy path, with no resistance, crit or dodge.
 */
using UnityEngine;

public class DamageHoly : Damage
{
    protected override void _Apply(Hero attacker, Hero target, int discount)
    {
        _ApplyHoly(attacker, target, discount);
    }
}
