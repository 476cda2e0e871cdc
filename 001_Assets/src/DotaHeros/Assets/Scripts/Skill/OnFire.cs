/*
 * Damage or healing over time built on DurationEffect, optionally tinting the hero while it lasts.
 * On each tick a positive damage is added to health directly. Zero or negative damage is skipped
 * when the hero has an ImunityArmor for that damage type; otherwise it goes through the hero's
 * armor with actor as attacker and can grant energy.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class OnFire : DurationEffect
{
    public bool isMagic;
    public int damage;
    public bool addEnergy;

    public Color color = Color.white;

    protected override void _Start()
    {
        base._Start();
        if (color != Color.white)
            mHero.SetAnimationColor(color);
    }

    public IEnumerator _Awake(float time)
    {
        yield return WaitForSuperAction.Do(this, time);
        // Calls the inherited cleanup directly, so this class's color reset is skipped and the
        // component itself is not destroyed.
        base._Destroy();
    }

    protected override void _Destroy()
    {
        this._isAliving = false;
        if (color != Color.white)
            mHero.ResetAnimationColor();
        base._Destroy();
    }

    protected override void _DoEffect()
    {
        if (mHero.state != HeroState.Dying)
        {
            if (damage > 0)
            {
                mHero.health += damage;
                
            }
            else
            {
                #region
                List<ImunityArmor> imunityArmors = mHero.GetComponents<ImunityArmor>();
                if (isMagic)
                {
                    if (!imunityArmors.Exists(h => h.isMagic))
                    {

                        int deltaHealth = mHero.Armor(damage, actor, isMagic);
                        mHero.health += deltaHealth;
                        if (this.addEnergy)
                        {
                            // Energy scales with the share of max health lost: maxEnergy 1000,
                            // cMpByDamage 1, 200 damage and maxHealth 2000 give 100.
                            mHero.energy += (int)(mHero.maxEnergy * mHero.cMpByDamage * Mathf.Abs(deltaHealth) / mHero.maxHealth);
                        }
                    }
                }
                else
                {
                    if (!imunityArmors.Exists(h => h.isPhy))
                    {
                        int deltaHealth = mHero.Armor(damage, actor, isMagic);
                        mHero.health += deltaHealth;
                        if (this.addEnergy)
                        {
                            mHero.energy += (int)(mHero.maxEnergy * mHero.cMpByDamage * Mathf.Abs(deltaHealth) / mHero.maxHealth);
                        }
                    }
                }
                #endregion
            }
        }
    }
}
