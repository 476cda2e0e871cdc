/*
 * Grants immunity only through extImunity. It absorbs up to count hits of armor each and gives
 * addEnergy to a living actor per hit.
 */
using UnityEngine;

public class ImunityExtArmor : ImunityArmor
{
    public int armor;
    public int count;
    public int addEnergy;

    protected override void _Start()
    {
        isMagic = false;
        isPhy = false;
        isNoDuration = false;
        base._Start();
    }

    public override void Change(ref int deltaHealth, Hero attacker = null, bool isMagic = false)
    {
        // count is compared before it is decremented, so with count 2 two calls absorb and the
        // third removes the armor. Example: armor 50 turns -80 into -30 and -30 into 0.
        if (count-->0)
        {
            deltaHealth += armor;
            if (deltaHealth > 0)
            {
                deltaHealth = 0;
            }
            if (actor !=null && actor.state != HeroState.Dead) {
                actor.energy += addEnergy;
            }
        }
        else
        {
            MatchBehavior.Destroy(this);
        }
    }
}
