/*
 * Computes and applies a single damage hit, and is the base for the damage variants that follow.
 * _Apply checks immunity, derives raw damage from attack or magic against defense with crit or
 * dodge rolls, applies the discount (multiplied against summons) and the target's shields, then
 * passes the result to _ApplyDamage. Subclasses override _ApplyDamage to rescale the value before
 * calling back here. _ApplyDamage handles stagger, the health change, lifesteal, energy and kill
 * rewards. _ApplyHoly is a separate path with no armor, crit or dodge. Health changes are negative
 * for damage throughout.
 */
using UnityEngine;
using System.Collections.Generic;

public class Damage : HitEffect
{
    public int summonedDiscount { get { return layout.GetInt("summonedDiscount"); } }
    public bool isMagic { get { return layout.GetBool("isMagic"); } }
    public int baseAttachAttack { get { return layout.GetInt("baseAttachAttack"); } }
    public int attachAttackByLv { get { return layout.GetInt("attachAttackByLv"); } }
    public int baseModulus { get { return layout.GetInt("baseModulus"); } }
    public int modulusByLv { get { return layout.GetInt("modulusByLv"); } }
    public int killEnergyInc { get { return layout.GetInt("killEnergyInc"); } }
    public int animationPossible { get { return layout.GetInt("animationPossible"); } }
    public string hurtSFX { get { return layout.GetString("hurtSFX"); } }

    /// <summary>
    /// Modulus is in ten-thousandths: baseModulus 10000, modulusByLv 500 and levelIndex 2 give 1.1
    /// times the stat.
    /// </summary>
    protected float coefficient
    {
        get
        {
            return (baseModulus + modulusByLv * mHeroAction.levelIndex) / 10000.0f;
        }
    }

    protected override void _Apply(Hero attacker, Hero target, int discount)
    {
        // Only logs; the hit still goes ahead with the negative values.
        if (baseAttachAttack < 0 || attachAttackByLv < 0)
        {
            Debug.LogError("Err: " + mHero.dynamicData.tplID + " attach attack in " + target.teamID + name + " is negative");
        }

        bool isImunity = false;
        bool isNoDuration = false;
        // Physical hits test Phy immunity and magic hits test Magic immunity.
        ImunityType imunityType = isMagic ? ImunityType.Magic : ImunityType.Phy;

        List<ImunityArmor> ims = target.GetComponents<ImunityArmor>();
        // One armor granting immunity or NoDuration is enough. Immunity takes precedence over
        // NoDuration in the branches below.
        foreach(ImunityArmor i in ims)
        {
            isImunity = isImunity || i.IsImunity(imunityType);
            isNoDuration = isNoDuration || i.isNoDuration;
        }

        if (isImunity)
        {
            // An immune target shows a text and takes nothing.
            MatchManager.instance.PushFrameData(new FFloatText(target, FloatTextType.Miss, isMagic ? "floating_text_magic_imunity" : "floating_text_phy_imunity", new string[0]));
        }
        else if (isNoDuration)
        {
            // A NoDuration target shows a zero float and takes nothing.
            MatchManager.instance.PushFrameData(new FFloatText(target, FloatTextType.Miss, 0, false));
        }
        else
        {
            int originalDamage = 0;
            bool isCrit = false;
            bool isMiss = false;

            //魔法伤害
            if (isMagic) {
                int attackMagic = Change(HeroProperty.Magic, attacker.magic, attacker);
                float defendMagic = Mathf.Max(0, target.antiMagic - attacker.magicPen);
                // The flat bonus uses levelIndex plus addSkillLevel, while coefficient uses
                // levelIndex only. Example: 200 * 1.1 + 30 + (2 + 0) * 10 = 270.
                float magicDamageNoArmor = attackMagic * coefficient + baseAttachAttack + (mHeroAction.levelIndex + mHero.addSkillLevel) * attachAttackByLv;

                // When penetration meets or exceeds resistance, the unarmored value is doubled and
                // the curve is skipped.
                if (defendMagic <= 0)
                {
                    originalDamage = (int)(magicDamageNoArmor * 2);
                }
                else
                {
                    // Diminishing curve: 270 against resistance 50 gives 72900 / 670 = 108 after
                    // truncation. Higher resistance lowers the result, but it never drops below
                    // zero for positive input.
                    originalDamage = (int)(magicDamageNoArmor * magicDamageNoArmor / (magicDamageNoArmor + 8 * defendMagic));
                }

                // Crit chance falls as target level rises: magicCrit 100 against level 10 gives a
                // threshold of 10000 / 480, about 20 on the 0 to 100 roll. A magic crit doubles
                // the damage.
                int critMagicRandom = mHero.Random(0, 100);
                if (critMagicRandom < attacker.magicCrit * 100 / (target.dynamicData.level * 30 + attacker.magicCrit + 80))
                {
                    isCrit = true;
                    originalDamage *= 2;
                }
            }
            //物理伤害
            else 
            {
                int attackPhy = Change(HeroProperty.Attack, attacker.attack, attacker);
                float defendPhy = Mathf.Max(0, target.defense - attacker.phyPen);
                float phyDamageNoArmor = attackPhy * coefficient + baseAttachAttack + (mHeroAction.levelIndex + mHero.addSkillLevel) * attachAttackByLv;

                if (defendPhy <= 0)
                {
                    originalDamage = (int)(phyDamageNoArmor * 2);
                }
                else
                {
                    originalDamage = (int)(phyDamageNoArmor * phyDamageNoArmor / (phyDamageNoArmor + 8 * defendPhy));
                }

                // Only dodge above the attacker's combined hit rates counts: dodge 100 against 40
                // leaves 60, giving a threshold of 6000 / 120 = 50.
                int dodgePhyDamage = Mathf.Max(0, target.dodge - (attacker.hitRate + attacker.equipHitrate));
                int dodgeRandom = mHero.Random(0, 100);
                if (dodgeRandom < dodgePhyDamage * 100 / (dodgePhyDamage + 60))
                {
                    isMiss = true;
                    // A dodge zeroes the damage, and isMiss later shows the dodge text instead of
                    // a number.
                    originalDamage *= 0;
                }
                else 
                {
                    // A MustCrit with critTimes above zero forces the crit with no roll. Its shake
                    // settings are also used for rolled crits.
                    MustCrit mc = attacker.GetComponent<MustCrit>();
                    if (mc != null && mc.critTimes > 0)
                    {
                        isCrit = true;
                        // critDamagePercent is a percentage: 108 at 150 gives 162.
                        originalDamage = originalDamage * attacker.critDamagePercent / 100;
                        MatchManager.instance.PushFrameData(new FShake(mc.shake, mc.duration, mc.interval));
                    }
                    else
                    {
                        int critPhyRandom = mHero.Random(0, 100);
                        // Same shape as the magic crit, but target level is weighted by 3.5
                        // instead of 30, so level resists physical crits far less.
                        if (critPhyRandom < attacker.phyCrit * 100 / (target.dynamicData.level * 3.5f + attacker.phyCrit + 80))
                        {
                            isCrit = true;
                            originalDamage = originalDamage * attacker.critDamagePercent / 100;
                            
                            if (mc != null)
                            {
                                MatchManager.instance.PushFrameData(new FShake(mc.shake, mc.duration, mc.interval));
                            }
                        }
                    }
                }
            }

            //召唤物伤害打折
            discount = _AddSummonedDiscount(target, discount);

            // discount is a percentage of the final value. With the summon multiplier it can
            // exceed 100: 108 at 300 gives -324.
            int damage = -originalDamage * discount / 100;

            //处理 普通防御型 护盾
            List<DefendEffect> des = target.GetComponents<DefendEffect>();
            foreach (DefendEffect d in des)
            {
                // Each DefendEffect receives the previous one's output, so their order on the
                // target shapes the result.
                damage = d.Change(damage, attacker, isMagic);
            }

            //处理 额外防御型 护盾（如免疫一定数值的伤害）
            ImunityExtArmor imunityExtArmor = target.GetComponent<ImunityExtArmor>();
            if (imunityExtArmor != null)
            {
                // Runs after all DefendEffects and may change damage in place.
                imunityExtArmor.Change(ref damage, attacker, isMagic);
            }

            // Subclass overrides may rescale the value here. The returned figure is the one
            // displayed and counted.
            damage = _ApplyDamage(attacker, target, damage);

            //伤害为负数
            if (damage < 0)
            {
                // A zero or positive result shows no number and adds nothing to hurtOther.
                if (isCrit)
                {
                    MatchManager.instance.PushFrameData(new FFloatText(target, FloatTextType.Crit, damage, isMagic));
                    // The crit label floats over the owner, and the damage number over the target.
                    MatchManager.instance.PushFrameData(new FFloatText(mHero, FloatTextType.Miss, "floating_text_crit", new string[0]));
                }
                else
                {
                    MatchManager.instance.PushFrameData(new FFloatText(target, FloatTextType.Phy, damage, isMagic));
                }
                // Subtracting the negative damage adds its size to the owner's hurtOther total.
                mHero.dynamicData.other.hurtOther -= damage;
            }

            if (isMiss)
            {
                MatchManager.instance.PushFrameData(new FFloatText(target, FloatTextType.Miss, "floating_text_dodge", new string[0]));
            }
        }
    }

    protected virtual int _ApplyDamage(Hero attacker, Hero target, int deltaHealth)
    {
        // The sound is pushed before any check, so it plays even when deltaHealth is zero.
        _PlayHurtSFX();
        //打出硬直
        if (-deltaHealth > target.maxHealth * animationPossible / 100)
        {
            // Stagger needs a hit larger than animationPossible percent of max health (over 100
            // when max health is 1000 and animationPossible is 10). The target must also have no
            // current action, or one that can be canceled and that this action may cancel. A super
            // action on the target can only be canceled by another super action.
            if (target.mAction == null || target.mAction.canBeCanceled && mHeroAction.canCancelOther && (mHeroAction.isSuperAction || !target.mAction.isSuperAction))
            {
                // The target's action is told to quit even when the stagger animation below is
                // skipped for petrified, frozen, handling, dead or padBody targets.
                if (target.mAction != null) target.mAction.forceQuit = true;

                if (!target.ExistStateEffect(typeof(InPetrifaction), typeof(Frozen)) &&
                    target.state != HeroState.Handling &&
                    target.state != HeroState.Death &&
                    !target.padBody)
                {
                    target.SetAnimation(HeroAnimation.Stagger, false);
                }
            }
        }

        if (deltaHealth != 0)
        {
            target.PlayHurtFX();

            if (isMagic)
            {
                // Magic damage gives no lifesteal.
                target.health += deltaHealth;
            }
            else
            {
                int hp = target.health;
                target.health += deltaHealth;
                // Lifesteal uses the owner's vampire stat on the health actually lost, measured
                // before and after, not on deltaHealth. For example, 100 lost at vampire 40 heals
                // 100 * 40 / 200 = 20.
                attacker.health += (hp - target.health) * mHero.vampire / (mHero.vampire + 160);
                attacker.ShowAddHealth((hp - target.health) * mHero.vampire / (mHero.vampire + 160));
            }
            // The target gains energy in proportion to the share of max health it lost, scaled by
            // cMpByDamage.
            target.energy += (int)(target.maxEnergy * target.cMpByDamage * Mathf.Abs(deltaHealth) / target.maxHealth);
        }

        //击杀员加蓝
        if (target.health <= 0 && target.GetComponent<OnDieResurrect>() == null && !target.isSummoned)
        {
            // The kill reward is given only when the target is at or below zero health, has no
            // OnDieResurrect and is not summoned. The energy text appears only when the owner is
            // isRealMine.
            attacker.energy += killEnergyInc;
            _EffectAfterKillSomeone(attacker);
            if (mHero.isRealMine)
            {
                MatchManager.instance.PushFrameData(new FFloatText(attacker, FloatTextType.Miss, "floating_text_kill_energy", new string[] { killEnergyInc.ToString() }));
            }
        }

        // Returned unchanged here; overrides scale the value before calling this.
        return deltaHealth;
    }

    private void _PlayHurtSFX() {
        // An empty or missing hurtSFX plays nothing.
        if (!string.IsNullOrEmpty(hurtSFX)) {
            MatchManager.instance.PushFrameData(new FSFX(mHero.baseData.tplID, hurtSFX));
        }
    }

    public override bool IsApplicable(Hero attacker, Hero target)
    {
        if (attacker != null && target != null)
        {
            // Both physical and magic hits require the attacker to have positive attack. A null
            // hero is never applicable.
            return attacker.attack > 0 && base.IsApplicable(attacker, target);  //判断是否可以攻击
        }
        return false;
    }

    protected void _EffectAfterKillSomeone(Hero attacker) {
        KillAndAddImunityExtArmor killAndAddImunityExtArmor = attacker.GetComponent<KillAndAddImunityExtArmor>();
        if (killAndAddImunityExtArmor != null) {
            // Lets a KillAndAddImunityExtArmor on the attacker react to the kill.
            killAndAddImunityExtArmor.Apply(attacker);
        }
    }

    //用于猛将-凛然正气，有天赋的天赋部分，有圣洁孢子，需要没有减伤效果的伤害
    protected void _ApplyHoly(Hero attacker, Hero target, int discount)
    {
        // Holy path: the same immunity handling and shields as _Apply, but no resistance curve, no
        // penetration, no crit and no dodge.
        if (baseAttachAttack < 0 || attachAttackByLv < 0)
        {
            Debug.LogError("Err: " + mHero.dynamicData.tplID + " attach attack in " + target.teamID + name + " is negative");
        }

        bool isImunity = false;
        bool isNoDuration = false;
        bool isHolyMagic = true;
        // isHolyMagic is fixed to true, so Magic immunity always applies to holy hits, whatever
        // isMagic says.
        ImunityType imunityType = isHolyMagic ? ImunityType.Magic : ImunityType.Phy;

        List<ImunityArmor> ims = target.GetComponents<ImunityArmor>();
        foreach (ImunityArmor i in ims)
        {
            isImunity = isImunity || i.IsImunity(imunityType);
            isNoDuration = isNoDuration || i.isNoDuration;
        }

        if (isImunity)
        {
            MatchManager.instance.PushFrameData(new FFloatText(target, FloatTextType.Miss, isHolyMagic ? "floating_text_magic_imunity" : "floating_text_phy_imunity", new string[0]));
        }
        else if (isNoDuration)
        {
            MatchManager.instance.PushFrameData(new FFloatText(target, FloatTextType.Miss, 0, false));
        }
        else
        {
            int originalDamage = 0;
            bool isMiss = false;

            //魔法伤害
            if (isMagic)
            {
                int attackMagic = Change(HeroProperty.Magic, attacker.magic, attacker);
                // isMagic still chooses which stat scales the hit. The raw value is used with no
                // resistance, so 270 stays 270.
                float magicDamageNoArmor = attackMagic * coefficient + baseAttachAttack + (mHeroAction.levelIndex + mHero.addSkillLevel) * attachAttackByLv;
                originalDamage = (int)magicDamageNoArmor;
            }
            //物理伤害
            else
            {
                int attackPhy = Change(HeroProperty.Attack, attacker.attack, attacker);
                float phyDamageNoArmor = attackPhy * coefficient + baseAttachAttack + (mHeroAction.levelIndex + mHero.addSkillLevel) * attachAttackByLv;
                originalDamage = (int)phyDamageNoArmor;
            }

            //召唤物伤害打折
            discount = _AddSummonedDiscount(target, discount);

            int damage = -originalDamage * discount / 100;

            //处理 普通防御型 护盾
            List<DefendEffect> des = target.GetComponents<DefendEffect>();
            foreach (DefendEffect d in des)
            {
                // RateArmor components are skipped, and every other DefendEffect sees the hit as
                // magic.
                if (!(d is RateArmor))  //ConfuseBuff中的RateArmor不traverse
                {
                    damage = d.Change(damage, attacker, isHolyMagic);
                }
            }

            //处理 额外防御型 护盾（如免疫一定数值的伤害）
            ImunityExtArmor imunityExtArmor = target.GetComponent<ImunityExtArmor>();
            if (imunityExtArmor != null)
            {
                // This shield still receives the layout's isMagic, not the holy flag.
                imunityExtArmor.Change(ref damage, attacker, isMagic);
            }

            damage = _ApplyDamage(attacker, target, damage);

            //伤害为负数
            if (damage < 0)
            {
                // Always shown as a plain number, never as a crit.
                MatchManager.instance.PushFrameData(new FFloatText(target, FloatTextType.Phy, damage, isHolyMagic));
                mHero.dynamicData.other.hurtOther -= damage;
            }

            if (isMiss)
            {
                MatchManager.instance.PushFrameData(new FFloatText(target, FloatTextType.Miss, "floating_text_dodge", new string[0]));
            }
        }
    }

    private int _AddSummonedDiscount(Hero target, int discount)
    {
        // Any Summoned component marks the target as summoned. A summonedDiscount of 0 means
        // triple.
        Summoned s = target.GetComponent<Summoned>();
        if (s != null)
        {
            // Multiplies the percentage: discount 100 with summonedDiscount 0 becomes 300.
            discount *= summonedDiscount == 0 ? 3 : summonedDiscount;
        }
        return discount;
    }
}
