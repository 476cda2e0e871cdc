/*
 * Base for effects attached to a hero. It finds the Hero on the same GameObject, subscribes to
 * that hero's death and to the end of the current order on the DotaProxy, and destroys itself on
 * either event when the matching flag is set. A subclass may attach one persistent visual through
 * AddPersistentFX and signal it with Occur; the visual's removal is pushed as frame data when the
 * effect is destroyed. Overrides of _Start and _Destroy must call the base versions so these
 * subscriptions are added and removed.
 */
using UnityEngine;

public class HeroEffect : MatchBehavior
{
    public EffectPos fxPos = EffectPos.Hand;

    protected bool bcm = true; // isDestroyWhenOwnerDie
    protected bool bcn = true; // isDestroyWhenOrderOver
    protected bool _isAliving = true;

    public bool isAliving
    {
        get
        {
            return this._isAliving;
        }
    }
    /// <summary>
    /// -1 means no visual was created; Occur and _Destroy push frame data only for positive IDs.
    /// </summary>
    protected int _fxID = -1;

    Hero _mHero;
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

    protected DotaProxy _dotaProxy
    {
        get
        {
            return PureMVC.Patterns.Facade.Instance.RetrieveProxy(DotaProxy.NAME) as DotaProxy;
        }
    }

    protected override void _Start()
    {
        mHero.die += this.mHero_die;
        this._dotaProxy.onCurrentOrderOver += this._dotaProxy_onCurrentOrderOver;
    }

    private void _dotaProxy_onCurrentOrderOver()
    {
        if (this.bcn)
            Destroy(this);
    }

    private void mHero_die()
    {
        if (this.bcm)
            Destroy(this);
    }

    protected override void _Destroy()
    {
        this._isAliving = false;
        mHero.die -= this.mHero_die;
        if (this._dotaProxy != null)
        {
            this._dotaProxy.onCurrentOrderOver -= this._dotaProxy_onCurrentOrderOver;
        }
        
        if (_fxID > 0)
        {
            MatchManager.instance.PushFrameData(new FFXDie(_fxID));
        }
        
        base._Destroy();
    }

    protected void Occur()
    {
        if (_fxID > 0)
        {
            MatchManager.instance.PushFrameData(new FFXOccor(_fxID));
        }
    }

    protected void AddPersistentFX(string fx, Hero actor, bool activeWithAnimation = false)
    {
        if (string.IsNullOrEmpty(fx))
            return;
        _fxID = mHero.AddHeroFX(fx, fxPos, actor, this.bcn, activeWithAnimation);
    }
}

public class HeroEffectFX : MonoBehaviour
{

}
