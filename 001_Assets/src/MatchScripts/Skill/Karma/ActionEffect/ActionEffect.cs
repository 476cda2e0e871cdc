/*
 * Base for action effects: it looks up the Hero and HeroAction on its own GameObject on first read
 * and caches them, and subclasses use them through mHero and mHeroAction.
 */
using UnityEngine;


public abstract class ActionEffect : MatchBehavior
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

    private HeroAction _mHeroAction;
    protected HeroAction mHeroAction
    {
        get
        {
            if (_mHeroAction == null)
            {
                _mHeroAction = GetComponent<HeroAction>();
            }
            return _mHeroAction;
        }
    }

    /// <summary>
    /// Drops both cached references before the base teardown runs.
    /// </summary>
    protected override void _Destroy()
    {
        _mHeroAction = null;
        _mHero = null;
        base._Destroy();
    }
}
