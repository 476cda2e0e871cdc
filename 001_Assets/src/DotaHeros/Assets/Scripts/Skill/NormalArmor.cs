/*
 * Defensive effects that sit between incoming damage and a hero's health. NormalArmor is an
 * absorbing shield with physical, magic and other pools, shown on one ArmorBar shared per hero. A
 * second shield from the same actor folds its amounts into the first one and removes itself, and
 * each shield adds a ChangeEffect as its visual. Change uses up the pool that matches the hit and
 * returns the damage left over, and after lifeTime the shield takes its share off the bar. The
 * OnDie variants act only on a hit that would kill and leave the hero at 1 health; RateArmor
 * scales matching hits by a factor.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

//-----------------------------------------------------
public class NormalArmor : DefendEffect
{
    /// <summary>
    /// Selects the otherArmor pool instead of the physical or magic one; when false, isMagic picks
    /// between those two.
    /// </summary>
    public bool isOther = false;
    public int otherArmor;
    public Hero attacker;
    public Hero actor;
    public int armor;
    public float lifeTime = 0;
    /// <summary>
    /// magicArmor, physicArmor and otherArmor are the amounts still left to absorb; Change lowers
    /// them toward 0.
    /// </summary>
    public int magicArmor;
    public int physicArmor;
    public int lastArmor;
    public int curArmor;
    public float offset = -70;
    public ArmorBar armorBar;
    public Transform FollowTransform;
    public string armorFX;
    public Vector3 SelfVector3;
    public bool isMagic = true;
    public ChangeEffect phyChangeEffect;
    public ChangeEffect magicChangeEffect;
    public ChangeEffect OtherChangeEffect;
    protected override void _Start()
    {
        base._Start();
        // Setting this after base._Start still works, because the death handler reads the flag
        // only when the hero dies, so the shield outlives its owner's death.
        this.bcm = false;
        List<NormalArmor> armors = new List<NormalArmor>(GetComponents<NormalArmor>());
        foreach (NormalArmor armor in armors)
        {
            // Merge path: an earlier shield from the same actor that already owns a bar takes over
            // this shield's amounts. Its pools are overwritten rather than added, and the bar
            // maximum grows by the larger pool; physicArmor 30 with magicArmor 50 adds 50.
            if (armor != this && IsSameWith(armor) && armor.armorBar != null)
            {
                armor.physicArmor = this.physicArmor;
                armor.magicArmor = this.magicArmor;
                armor.armorBar._maxArmor += Mathf.Max(this.physicArmor, this.magicArmor);
                if (!isOther)
                {
                    if (isMagic)
                        armor.armorBar._curMagicArmor += armor.magicArmor;
                    else
                        armor.armorBar._curPhyArmor += armor.physicArmor;
                }
                else
                {
                    armor.armorBar._curOtherArmor += otherArmor;
                    armor.otherArmor = otherArmor;
                    armor.armorBar._maxArmor += otherArmor;
                }
                MyDestroy();
                return;
            }
            // Reaching this shield itself with a bar already set means it was set up before, so
            // setup is skipped.
            if (armor == this && this.armorBar != null)
                return;
        }

        // All shields on the hero share one bar; the first shield takes a bar from the pool and
        // stores it on the hero.
        if (this.mHero.ArmorBar == null)
        {
            armorBar = Pool.GetUI<ArmorBar>("GUI_HeroUnitHUD");
            this.mHero.ArmorBar = armorBar;
        }
        else
            armorBar = this.mHero.ArmorBar;
        armorBar.hero = actor;
        // Example: physicArmor 40 and magicArmor 0 give armor 40, which raises the bar maximum by
        // 40 and its physical counter by 40. Both pools go to the bar whatever isMagic is, and
        // otherArmor is not added on this path.
        this.armor = Mathf.Max(physicArmor, magicArmor);
        armorBar._maxArmor += this.armor;
        armorBar._curMagicArmor += magicArmor;
        armorBar._curPhyArmor += physicArmor;

        // Exactly one ChangeEffect is added on the actor and kept in the field for the chosen
        // pool, so that Change and _Wake can remove it once that pool is empty.
        if (!isOther)
        {
            if (!this.isMagic)
            {
                phyChangeEffect = actor.AddEffect<ChangeEffect>();
                phyChangeEffect.actor = actor;
                phyChangeEffect.attacker = this.attacker;
                phyChangeEffect.Fx = this.armorFX;
                phyChangeEffect.effectPos = fxPos;
                phyChangeEffect.lifeTime = this.lifeTime;
            }
            else
            {
                magicChangeEffect = actor.AddEffect<ChangeEffect>();
                magicChangeEffect.actor = this.actor;
                magicChangeEffect.attacker = this.attacker;
                magicChangeEffect.Fx = this.armorFX;
                magicChangeEffect.effectPos = fxPos;
                magicChangeEffect.lifeTime = this.lifeTime;
            }
        }
        else
        {
            OtherChangeEffect = actor.AddEffect<ChangeEffect>();
            OtherChangeEffect.actor = this.actor;
            OtherChangeEffect.attacker = this.attacker;
            OtherChangeEffect.Fx = this.armorFX;
            OtherChangeEffect.effectPos = fxPos;
            OtherChangeEffect.lifeTime = this.lifeTime;
        }
        if (lifeTime > 0)
        {
            StartCoroutine(_Wake());
        }
    }

    public void MyDestroy()
    {
        Destroy(this);
    }

    /// <summary>
    /// On expiry the shield takes its own amount off its pool's bar counter, clamped at 0. It then
    /// removes each ChangeEffect whose counter is empty, and the bar itself once all three counters
    /// are empty. Without a bar nothing happens and the shield is not destroyed here.
    /// </summary>
    IEnumerator _Wake()
    {
        yield return WaitForSuperAction.Do(this, lifeTime);
        if (this.armorBar != null)
        {
            if (!isOther && isMagic && Math.Abs(this.armorBar._curMagicArmor) > 0)
            {
                this.armorBar._curMagicArmor -= this.magicArmor;
                this.armorBar._curMagicArmor = this.armorBar._curMagicArmor < 0 ? 0 : this.armorBar._curMagicArmor;
            }
            else if (!isOther && !isMagic && Math.Abs(this.armorBar._curPhyArmor) > 0)
            {
                this.armorBar._curPhyArmor -= this.physicArmor;
                this.armorBar._curPhyArmor = this.armorBar._curPhyArmor < 0 ? 0 : this.armorBar._curPhyArmor;
            }
            else if (isOther && Math.Abs(this.armorBar._curOtherArmor) > 0)
            {
                this.armorBar._curOtherArmor -= this.otherArmor;
                this.armorBar._curOtherArmor = this.armorBar._curOtherArmor < 0 ? 0 : this.armorBar._curOtherArmor;
            }
            if (this.armorBar._curPhyArmor <= 0 && this.phyChangeEffect != null)
                phyChangeEffect.MyDestroy();
            if (this.armorBar._curMagicArmor <= 0 && this.magicChangeEffect != null)
                magicChangeEffect.MyDestroy();
            if (this.armorBar._curOtherArmor <= 0 && this.OtherChangeEffect != null)
                OtherChangeEffect.MyDestroy();
            if (this.armorBar._curMagicArmor <= 0 && this.armorBar._curPhyArmor <= 0 && this.armorBar._curOtherArmor <= 0)
            {
                this.armorBar.MyDestroy();
            }
            MyDestroy();
        }
    }

    /// <summary>
    /// Returns the damage that gets through. Only non-positive values that come with an attacker
    /// are handled; healing and attacker-less damage come back unchanged.
    /// </summary>
    public override int Change(int deltaHealth, Hero attacker = null, bool isMagic = false)
    {
        if (deltaHealth <= 0 && attacker != null)
        {
            Occur();
            if (!isOther)
            {
                if (isMagic)
                {
                    // The test is strictly greater. With 50 magic armor, a hit of -30 leaves 20
                    // armor and returns 0, while -50 or -80 empties the pool and returns 0 or -30.
                    if (this.magicArmor > -deltaHealth)
                    {
                        this.magicArmor += deltaHealth;
                        if (this.armorBar != null)
                        {
                            this.armorBar.setMagicArmor(this.magicArmor);
                        }
                        deltaHealth = 0;
                        MatchManager.instance.PushFrameData(new FFloatText(actor, FloatTextType.texiao, "floating_text_damage_absorb"));
                    }
                    else
                    {
                        deltaHealth += this.magicArmor;
                        this.magicArmor = 0;
                        if (this.armorBar != null)
                        {
                            this.armorBar.setMagicArmor(this.magicArmor);
                        }
                        if (magicChangeEffect != null)
                        {
                            magicChangeEffect.MyDestroy();
                        }
                    }
                }
                else
                {
                    if (this.physicArmor > -deltaHealth)
                    {
                        this.physicArmor += deltaHealth;
                        if (this.armorBar != null)
                        {
                            this.armorBar.setPhysic(this.physicArmor);
                        }
                        deltaHealth = 0;
                        MatchManager.instance.PushFrameData(new FFloatText(actor, FloatTextType.texiao, "floating_text_damage_absorb"));
                    }
                    else
                    {
                        deltaHealth += this.physicArmor;
                        this.physicArmor = 0;
                        if (this.armorBar != null)
                        {
                            this.armorBar.setPhysic(this.physicArmor);
                        }
                        if (phyChangeEffect != null)
                        {
                            phyChangeEffect.MyDestroy();
                        }
                    }
                }
            }
            else
            {
                if (this.otherArmor > -deltaHealth)
                {
                    this.otherArmor += deltaHealth;
                    if (this.armorBar != null)
                    {
                        this.armorBar.setOtherArmor(this.otherArmor);
                    }
                    deltaHealth = 0;
                    MatchManager.instance.PushFrameData(new FFloatText(actor, FloatTextType.texiao, "floating_text_damage_absorb"));
                }
                else
                {
                    deltaHealth += this.otherArmor;
                    this.otherArmor = 0;
                    if (this.armorBar != null)
                    {
                        this.armorBar.setOtherArmor(this.otherArmor);
                    }
                    if (OtherChangeEffect != null)
                    {
                        OtherChangeEffect.MyDestroy();
                    }
                }
            }
        }

        return deltaHealth;
    }

    public bool _isMagic()
    {
        return isMagic;
    }

    /// <summary>
    /// Two shields count as the same when they come from the same actor; subclasses narrow this by
    /// type.
    /// </summary>
    public virtual bool IsSameWith(NormalArmor armor)
    {
        return this.actor == armor.actor;
    }
}

public class OnDieArmor : NormalArmor
{
    public override int Change(int deltaHealth, Hero attacker = null, bool isMagic = false)
    {
        // Acts only when the hit exceeds current health. With health 30 and deltaHealth -50 the
        // overstep is -29, which leaves -21 once health is set to 1; the text shows -21 and the
        // shield then absorbs what it can of it. A hit that is not lethal comes back unchanged and
        // the shield is not touched.
        if (deltaHealth < 0 && -deltaHealth > mHero.health)
        {
            int deltaHealthOverStep = 1 - mHero.health;
            deltaHealth -= deltaHealthOverStep;
            mHero.health = 1;
            MatchManager.instance.PushFrameData(new FFloatText(mHero, FloatTextType.kouxue, deltaHealth));
            return base.Change(deltaHealth, attacker, isMagic);
        }
        else
            return deltaHealth;
    }

    public override bool IsSameWith(NormalArmor armor)
    {
        // Requires both shields to be OnDieArmor, so it never merges with a plain NormalArmor from
        // the same actor.
        return armor is OnDieArmor && base.IsSameWith(armor);
    }
}

public class OnDieLeechHurtArmor : LeechHurtArmor
{

    public override int Change(int deltaHealth, Hero attacker = null, bool isMagic = false)
    {
        if (deltaHealth < 0 && -deltaHealth > mHero.health)
        {
            // Same split as OnDieArmor, but the floating text shows the overstep: with health 30 a
            // hit of -50 displays -29, while -21 goes on to the LeechHurtArmor base.
            int deltaHealthOverStep = 1 - mHero.health;
            deltaHealth -= deltaHealthOverStep;
            mHero.health = 1;
            MatchManager.instance.PushFrameData(new FFloatText(mHero, FloatTextType.kouxue, deltaHealthOverStep));
            return base.Change(deltaHealth, attacker, isMagic);
        }
        else
            return deltaHealth;
    }

    public override bool IsSameWith(LeechHurtArmor armor)
    {
        return armor is OnDieLeechHurtArmor && base.IsSameWith(armor);
    }
}

//-----------------------------------------------------
public class RateArmor : DefendEffect
{
    public Hero actor;
    public float rate;
    public float lifeTime = 0;
    public string armorFX;
    public bool influentPhy = true;
    public bool influentMagic = true;

    protected override void _Start()
    {
        base._Start();

        // Only the first earlier RateArmor from the same actor is removed, so the new one replaces
        // it.
        List<RateArmor> armors = new List<RateArmor>(GetComponents<RateArmor>());
        foreach (RateArmor armor in armors)
        {
            if (armor != this && IsSameWith(armor))
            {
                Destroy(armor);
                break;
            }
        }

        this.AddPersistentFX(armorFX, actor);
        if (lifeTime > 0)
        {
            StartCoroutine(_Wake());
        }
    }

    IEnumerator _Wake()
    {
        yield return WaitForSuperAction.Do(this, lifeTime);
        Destroy(this);
    }

    public override int Change(int deltaHealth, Hero attacker = null, bool isMagic = false)
    {
        // Example: rate 0.5 and deltaHealth -15 give -7, since the cast truncates toward zero.
        // Healing, hits without an attacker and hit types switched off by influentPhy or
        // influentMagic pass through unchanged.
        if (((this.influentPhy && !isMagic) || (influentMagic && isMagic)) && deltaHealth < 0 && attacker != null)
        {
            Occur();
            deltaHealth = (int)(deltaHealth * rate);
        }

        return deltaHealth;
    }

    public virtual bool IsSameWith(RateArmor armor)
    {
        return this.actor == armor.actor;
    }
}
