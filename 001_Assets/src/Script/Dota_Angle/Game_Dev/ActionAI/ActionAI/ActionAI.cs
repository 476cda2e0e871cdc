/*
 * Base for a hero's action AI that keeps an enabled flag in step with match events. On awake it
 * caches the Hero, HeroAI and DotaProxy and starts disabled. Outside replays, revive and
 * readyForBattle enable it, while death, walkToBattle, order end and match timeout disable it.
 */
using UnityEngine;

using PureMVC.Patterns;

public abstract class ActionAI : MatchBehavior
{
    
    protected Hero mHero;

    protected HeroAI mHeroAI;

    protected DotaProxy _proxy;

    protected HeroAction _aiAction;

    private bool _isEnabled;

    public bool isEnabled { get { return _isEnabled; } }

    protected override void _Awake()
    {
        mHero = this.GetComponent<Hero>();
        mHeroAI = this.GetComponent<HeroAI>();
        _proxy = Facade.Instance.RetrieveProxy(DotaProxy.NAME) as DotaProxy;
        // In a replay no handlers are attached, so isEnabled stays false for the whole match.
        if (!_proxy.isReplay)
        {
            mHero.die += mHero_die;
            mHero.revive += mHero_revive;
            mHeroAI.walkToBattle += mHeroAI_walkToBattle;
            mHeroAI.readyForBattle += mHeroAI_readyForBattle;
            _proxy.onCurrentOrderOver += _dotaProxy_onCurrentOrderOver;
            _proxy.onDotaTimeOut += _dotaProxy_onDotaTimeOut;
        }
        _isEnabled = false;
    }

    private void mHero_revive()
    {
        _isEnabled = true;
    }

    private void mHero_die()
    {
        _isEnabled = false;
    }

    void _dotaProxy_onDotaTimeOut()
    {
        _isEnabled = false;
    }

    void _dotaProxy_onCurrentOrderOver()
    {
        _isEnabled = false;
    }

    void mHeroAI_walkToBattle()
    {
        _isEnabled = false;
    }

    void mHeroAI_readyForBattle()
    {
        _isEnabled = true;
    }

    protected override void _Destroy()
    {
        // Uses the same replay check as _Awake, so only handlers that were attached get detached.
        if (_proxy != null && !_proxy.isReplay)
        {
            mHero.die -= mHero_die;
            mHero.revive -= mHero_revive;
            _proxy.onCurrentOrderOver -= _dotaProxy_onCurrentOrderOver;
            _proxy.onDotaTimeOut -= _dotaProxy_onDotaTimeOut;
            mHeroAI.walkToBattle -= mHeroAI_walkToBattle;
            mHeroAI.readyForBattle -= mHeroAI_readyForBattle;
        }
        _proxy = null;
    }
}
