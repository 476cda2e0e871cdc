/*
 * Base check, per hero, on whether a HeroAction may run. The owning Hero is looked up on first
 * use, cached, and cleared on destroy.
 */
using UnityEngine;

public class ActionAIExtension : MatchBehavior
{
    private Hero _mHero;
    
    protected Hero mHero
    {
        get
        {
            if (_mHero == null)
            {
                _mHero = GetComponent<Hero>();
            }
            return _mHero;
        }
    }
    
    public virtual bool CanExcute(HeroAction action)
    {
        // Ordinary actions always pass. A super action passes only when the hero's energy has
        // reached its maximum.
        if (!action.isSuperAction || mHero.energy >= mHero.maxEnergy)
        {
            return true;
        }
        return false;
    }
    
    protected override void _Destroy()
    {
        _mHero = null;
    }
}
