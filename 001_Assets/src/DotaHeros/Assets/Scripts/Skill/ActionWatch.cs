/*
 * Counts the owning hero's attacks that use the watched skill and kills the hero once that count
 * reaches maxCount. It listens to the static afterAnyAttack event and to the hero's die event, and
 * removes both handlers in _Destroy.
 */
using UnityEngine;
using com.mars.util;

public class ActionWatch : HeroEffect
{
    public SkillPos watchAction;
    public int maxCount = 4;
    int _excuteCount;

    protected override void _Start()
    {
        base._Start();
        this.mHero.die += this.mHero_die;
        HeroAction.afterAnyAttack += this.HeroAction_afterAnyAttack;
    }

    void HeroAction_afterAnyAttack(Hero attacker, System.Collections.Generic.List<Hero> targets, HeroAction action)
    {
        if (attacker == this.mHero && action.skillPos == this.watchAction)
        {
            _excuteCount++;
            // With the default maxCount of 4, the fourth watched attack sets health to 0 and
            // removes the watcher.
            if (_excuteCount >= this.maxCount)
            {
                this.mHero.health = 0;
                Destroy(this);
            }
        }
    }

    void mHero_die()
    {
        Destroy(this);
    }

    protected override void _Destroy()
    {
        HeroAction.afterAnyAttack -= this.HeroAction_afterAnyAttack;
        mHero.die -= this.mHero_die;
        base._Destroy();
    }
}
