/*
 * Each tick takes damage off health directly, bypassing armor, unless the hero is dying.
 */
using UnityEngine;

public class OnFrozen : DurationEffect
{
    public int damage = 10;

    protected override void _DoEffect()
    {
        if (mHero.state != HeroState.Dying)
        {
            mHero.health -= damage;
        }
    }
}
