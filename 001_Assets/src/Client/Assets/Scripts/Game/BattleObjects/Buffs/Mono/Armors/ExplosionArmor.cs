/*
 * A shield that absorbs damage from an attacker. It explodes when broken, or when it times out
 * with isTimeOutExplosion set, and the explosion damages every living enemy within distance on the
 * x axis. Its amount is shown on the hero's shared ArmorBar, which is taken from the pool if the
 * hero has none. A second instance from the same actor adds its armor to the first and removes
 * itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SA.Common.Models;

public class ExplosionArmor : DefendEffect
{
    public Hero actor;

    public float lifeTime;

    public int armor;

    public int hurt;

    public bool isTimeOutExplosion;

    public string armorFX;

    public string explosionFX;

    public float distance;

    public ArmorBar armorBar;

    protected override void _Start()
    {
        base._Start();
        if (mHero.ArmorBar == null)
        {
            armorBar = Pool.GetUI<ArmorBar>("GUI_HeroUnitHUD");
            mHero.ArmorBar = armorBar;
        }
        else
        {
            armorBar = mHero.ArmorBar;
        }
        armorBar.hero = mHero;
        armorBar._maxArmor += armor;
        armorBar._curOtherArmor += armor;
        List<ExplosionArmor> tempArmors = GetComponents<ExplosionArmor>();

        foreach (ExplosionArmor other in tempArmors)
        {
            if (other != this && actor == other.actor)
            {
                other.armor += this.armor;
                MatchBehavior.Destroy(this);
                return;
            }
        }
        AddPersistentFX(armorFX, actor);
        if (lifeTime > 0)
        {
            StartCoroutine(_Wake());
        }
    }

    private System.Collections.IEnumerator _Wake()
    {
        yield return WaitForSuperAction.Do(this, lifeTime);
        // On timeout only this shield's armor is taken off the bar's other value, clamped at 0.
        // The bar is removed once all three of its values are empty.
        if (armorBar != null)
        {
            if (armorBar._curOtherArmor > 0)
            {
                armorBar._curOtherArmor -= armor;
                armorBar._curOtherArmor = armorBar._curOtherArmor < 0 ? 0 : armorBar._curOtherArmor;
            }
            if (armorBar._curMagicArmor <= 0 && armorBar._curPhyArmor <= 0 && armorBar._curOtherArmor <= 0)
            {
                armorBar.MyDestroy();
            }
        }
        if (isTimeOutExplosion)
        {
            _Explosion();
        }
        MatchBehavior.Destroy(this);
    }

    public override int Change(int deltaHealth, Hero attacker = null, bool isMagic = false)
    {
        // Example: armor 50 and a change of -30 leave armor 20 and no damage. A change of -80
        // breaks it, passes -30 on, explodes and removes the shield. A change exactly equal to the
        // armor also breaks it and passes 0.
        if (deltaHealth < 0 && attacker != null)
        {
            Occur();
            if (armor > -deltaHealth)
            {
                armor += deltaHealth;
                deltaHealth = 0;
                if (armorBar != null)
                {
                    armorBar.setOtherArmor(armor);
                }
                MatchManager.instance.PushFrameData(new FFloatText(actor, FloatTextType.DamageAbsorb, "floating_text_damage_absorb"));
            }
            else
            {
                deltaHealth += armor;
                _Explosion();
                if (armorBar != null)
                {
                    armorBar.setOtherArmor(0);
                }
                MatchBehavior.Destroy(this);
            }
        }
        return deltaHealth;
    }

    private void _Explosion()
    {
        mHero.AddHeroFX(explosionFX, EffectPos.afterCenter);
        List<Hero> heros = Hero.allHeros.FindAll(h => h.teamID != mHero.teamID && distance >= Mathf.Abs(h.position.x - mHero.position.x) && h.state != HeroState.Dead);
        heros.ForEach(h =>
        {
            // hurt is added to health directly, not through any defend effect, so a negative value
            // deals damage.
            h.health += hurt;
            MatchManager.instance.PushFrameData(new FFloatText(h, FloatTextType.Blood, hurt));
        });
    }
}
