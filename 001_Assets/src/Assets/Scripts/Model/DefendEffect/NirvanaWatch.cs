/*
 * Catches lethal damage to its hero. When an incoming negative delta would bring health to zero or
 * below, it pins health at 1, absorbs the hit and attaches a configured Nirvana component to the
 * same match object. This can happen up to maxCount times. While a Nirvana is already attached,
 * lethal hits are absorbed without using a trigger. The watch destroys itself when the hero dies
 * and unsubscribes from the die event in _Destroy.
 */
using UnityEngine;

public class NirvanaWatch : DefendEffect
{
    public int maxCount = 4;
    public bool isMagic = false;
    public int baseHealty;
    public int deltaHealtyByLv;
    public int maxAttackNum = 4;
    public int lifeTime = 300;
    public int levelIndex;
    public string fx;
    public bool hideObject;
    private int _executeCount;

    public SkillPos nextSkill;
    public int offsetTimes;
    
    public float stunTime;
    public string bornFx;
    public EffectPos bornFxPos;

    public float stunDelay;
    public float stunRadius;
    public string stunFx;
    public EffectPos stunFxPos;

    protected override void _Start()
    {
        base._Start();
        bcn = false;
        mHero.die += new Hero.HeroEventHandler(mHero_die);
    }

    public override int Change(int deltaHealth, Hero attacker = null, bool isMagic = false)
    {
        // A hit counts as lethal when its size reaches current health: with health 30, a delta of
        // -30 triggers and -29 does not. Positive deltas always pass through.
        if (deltaHealth < 0 && -deltaHealth >= mHero.health)
        {
            Nirvana component = matchObject.GetComponent<Nirvana>();
            // While a Nirvana component is present, every lethal hit is absorbed and _executeCount
            // is not advanced.
            if (component == null)
            {
                if (_executeCount < maxCount)
                {
                    _executeCount++;
                    Nirvana inst = matchObject.AddComponent<Nirvana>();

                    inst.stunFx = stunFx;
                    inst.stunFxPos = stunFxPos;
                    inst.stunRadius = stunRadius;
                    inst.stunDelay = stunDelay;
                    inst.bornFxPos = bornFxPos;
                    inst.bornFx = bornFx;
                    inst.stunTime = stunTime;

                    inst.nextSkill = nextSkill;
                    inst.isMagic = this.isMagic;
                    // The attack allowance shrinks with each trigger: with maxAttackNum 4 and
                    // offsetTimes 1, the first Nirvana gets 4, the second 3 and the third 2.
                    inst.maxAttackNum = this.maxAttackNum - (_executeCount - 1) * offsetTimes;
                    // Both values are stored in hundredths. lifeTime 300 becomes 3.0. Health: base
                    // 50, delta 10 and level 3 give 80 * 0.01 = 0.8, which rounds up to 1.
                    inst.lifeTime = this.lifeTime * 0.01f;
                    inst.healthy = Mathf.CeilToInt((this.baseHealty + this.deltaHealtyByLv * this.levelIndex) * 0.01f);
                    inst.fx = this.fx;
                    inst.hideObject = this.hideObject;

                    // Health is pinned at 1 and 0 is returned, so the caller applies no damage.
                    mHero.health = 1;
                    return 0;
                }
                else
                {
                    // Once maxCount triggers are used up, the watch removes itself and the lethal
                    // delta falls through unchanged.
                    MatchBehavior.Destroy(this);
                }
            }
            else
            {
                mHero.health = 1;
                return 0;
            }
        }
        return deltaHealth;
    }


    private void mHero_die()
    {
        MatchBehavior.Destroy(this);
    }

    protected override void _Destroy()
    {
        mHero.die -= new Hero.HeroEventHandler(mHero_die);
        base._Destroy();
    }


}
