/*
 * A shield that absorbs damage from an attacker and heals the hero by the amount it absorbs. Its
 * value is added to the shared ArmorBar, which is taken from the pool if the hero has none. A
 * second instance from the same actor adds its armor to the first. A positive lifeTime removes the
 * shield after that time and takes its remaining armor off the bar.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SA.Common.Models;

public class LeechHurtArmor : DefendEffect
{

    public Hero actor;

    public int armor;

    public float lifeTime;

    public ArmorBar armorBar;

    public string armorFX;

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
        armorBar.hero = actor;
        armorBar._maxArmor += armor;
        armorBar._curOtherArmor += armor;
        List<LeechHurtArmor> tempArmors = GetComponents<LeechHurtArmor>();
        foreach (LeechHurtArmor other in tempArmors)
        {
            if (other != this && IsSameWith(other))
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
        if (armorBar != null)
        {
            // Only this shield's armor comes off the bar's other value, clamped at 0. The bar is
            // removed once all three of its values are empty.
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
        MatchBehavior.Destroy(this);
    }
    public override int Change(int deltaHealth, Hero attacker = null, bool isMagic = false)
    {
        if (deltaHealth < 0 && attacker != null)
        {
            Occur();
            // Example: armor 50 and a change of -30 leave armor 20, raise health by 30 by
            // subtracting the negative change, and pass 0 on.
            if (armor > -deltaHealth)
            {
                armor += deltaHealth;
                mHero.health -= deltaHealth;
                deltaHealth = 0;
                if (armorBar != null)
                {
                    armorBar.setOtherArmor(armor);
                }
            }
            else
            {
                // A change of -80 passes -30 on and heals by the 50 left in the shield, shown as
                // added health, before the shield is removed. A change equal to the armor also
                // breaks it.
                deltaHealth += armor;
                mHero.health += armor;
                mHero.ShowAddHealth(armor);

                if (armorBar != null)
                {
                    armorBar.setOtherArmor(0);
                }
                MatchBehavior.Destroy(this);

            }
        }
        return deltaHealth;
    }

    public virtual bool IsSameWith(LeechHurtArmor armor)
    {
        return actor == armor.actor;
    }
}
