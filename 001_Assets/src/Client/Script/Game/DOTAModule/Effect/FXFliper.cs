/*
 * Mirrors an effect so it matches its hero's facing. It can negate the x scale, turn the effect
 * 180 degrees about y or z, or do both. It uses a MoveEffect if one is present, and a HeroFX
 * otherwise. On init it flips for a hero that is already known and subscribes to the reset event,
 * whose handler flips once and then unsubscribes itself. The file also declares EffectPos, the
 * vertical anchor (top, center or bottom) that other effects use.
 */
using UnityEngine;

public class FXFliper : Repeater
{
    public bool isFacingRight = false;
    
    public bool byFlip;
    public bool byRotate;
    public bool rotateZ;
    public Transform flipper;

    MoveEffect _me;
    HeroFX _hfx;
    void Awake()
    {
        _me = GetComponent<MoveEffect>();
        _hfx = GetComponent<HeroFX>();
        // When no flipper is assigned, this object's own transform is used.
        if (flipper == null) flipper = transform;
    }

    protected override void _Init()
    {
        if (_me != null)
        {
            if (_me.mHeroAction != null)
            {
                _Flip(_me.mHeroAction.mHero);
            }
            _me.onHeroActionResetHandler += me_onHeroActionResetHandler;
        }
        else if(_hfx != null)
        {
            if (_hfx.mHero != null)
            {
                _Flip(_hfx.mHero);
            }
            _hfx.onHeroResetHandler += hfx_onHeroResetHandler;
        }

        base._Init();
    }

    void hfx_onHeroResetHandler ()
    {
        _hfx.onHeroResetHandler -= hfx_onHeroResetHandler;
        _Flip(_hfx.mHero);
    }

    protected override void _Dispose()
    {
        if (_me != null)
        {
            _me.onHeroActionResetHandler -= me_onHeroActionResetHandler;
        }
        else if (_hfx != null)
        {
            _hfx.onHeroResetHandler -= hfx_onHeroResetHandler;
        }
        flipper = null;
        base._Dispose();
    }
	
	void me_onHeroActionResetHandler ()
    {
        _me.onHeroActionResetHandler -= me_onHeroActionResetHandler;
        _Flip(_me.mHeroAction.mHero);
    }
    
    void _Flip(Hero hero)
    {
        if(hero != null)
        {
            // Flips only when the configured facing differs from the hero's. For example,
            // isFacingRight false with a right-facing hero causes a flip.
            bool flip = (isFacingRight != hero.isFacingRight);
            if (flip)
            {
                if (byFlip)
                {
                    Vector3 scale = flipper.localScale;
                    scale.x *= -1;
                    flipper.localScale = scale;
                }
                if (byRotate)
                {
                    Vector3 angles = flipper.localEulerAngles;
                    if (rotateZ)
                    {
                        // The angle is set to exactly 180 rather than added to, so repeating a
                        // rotation flip does not turn the effect back.
                        angles.z = 180;
                    }
                    else
                    {
                        angles.y = 180;
                    }
                    flipper.localEulerAngles = angles;
                }
                // With a separate flipper, the stored facing is toggled so a later call with the
                // same hero sees no difference. With this transform as flipper, the stored facing
                // is not toggled.
                if (flipper != transform) isFacingRight = !isFacingRight;
            }
        }
    }
}

public enum EffectPos
{
    Top,
    Center,
    Bottom
}
