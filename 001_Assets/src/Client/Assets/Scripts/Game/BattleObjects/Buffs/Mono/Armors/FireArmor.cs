/*
 * An armor with separate magic and physical pools shown on the hero's shared ArmorBar. While it
 * lasts, it also puts burning effects on nearby opponents at a fixed interval. The component ends
 * through _myDestroy in three cases: its lifeTime runs out, its hero dies, or the pool that
 * matches its isMagic flag is broken. A second instance from the same actor, once the first has a
 * bar, overwrites the first one's pools and adds to the bar instead of staying.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SA.Common.Models;

public class FireArmor : DefendEffect
{
    public float offset = -70;
    public float _distance;
    public Hero attacker;
    public Hero actor;
    public int armor;
    public float lifeTime;
    public ArmorBar armorBar;
    public Transform FollowTransform;
    public string armorFX;

    public string burnFx;
    public EffectPos burnPos;
    public Vector3 SelfVector3;
    public int magicArmor;
    public int physicArmor;
    public bool isMagic = true;

    /// <summary>
    /// Time counted by the burn loop, one burnTimer per tick.
    /// </summary>
    private float begin;

    //these is fire damage
    public Color burnColor;
    public float burnTimer;
    public float burnDamage;
    public bool isMagicBurn;
    private int _fxID;

    protected override void _Start()
    {
        base._Start();
        List<FireArmor> tempArmors = new List<FireArmor>(GetComponents<FireArmor>());
        foreach (FireArmor armor in tempArmors)
        {
            if (armor != this && IsSameWith(armor) && armor.armorBar != null)
            {
                // The pools are replaced with the new values, not added. The bar still grows: its
                // maximum by the larger pool, and one current value by the new pool that matches
                // this instance's isMagic.
                armor.physicArmor = this.physicArmor;
                armor.magicArmor = this.magicArmor;
                armor.armorBar._maxArmor += Mathf.Max(physicArmor, magicArmor);
                if (isMagic)
                {
                    armor.armorBar._curMagicArmor += armor.magicArmor;
                }
                else
                {
                    armor.armorBar._curPhyArmor += armor.physicArmor;
                }
                MatchBehavior.Destroy(this);
                return;
            }
            else if (armor == this && armorBar != null)
            {
                // Reaching itself first with a bar already set means the setup has run, so it
                // stops here.
                return;
            }
        }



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
        // Example: physical 100 and magic 60 give armor 100, so the bar's maximum rises by 100,
        // its magic value by 60 and its physical value by 100.
        armor = Mathf.Max(this.physicArmor, this.magicArmor);
        armorBar._maxArmor += armor;
        armorBar._curMagicArmor += magicArmor;
        armorBar._curPhyArmor += physicArmor;


       _fxID =  mHero.AddHeroFX(burnFx, fxPos, actor);

        StartCoroutine(_onFireArmor());

        // A lifeTime of 0 still starts the timer and removes the armor after that zero wait.
        if(lifeTime >= 0){
            StartCoroutine(_Awake());
        }
        mHero.die += hero_Die;
    }
    
    private IEnumerator _Awake(){
        yield return WaitForSuperAction.Do(this, lifeTime);
        _myDestroy();
    }

    private void hero_Die()
    {
        _myDestroy();
    }

    public override int Change(int deltaHealth, Hero attacker = null, bool _isMagic = false)
    {
        // A change of 0 with an attacker also counts as a hit here. Magic hits draw on magicArmor
        // and others on physicArmor. Example: magicArmor 40 and a magic change of -25 leave 15 and
        // no damage, while -60 passes -20 on and empties the magic bar.
        if (deltaHealth <= 0 && attacker != null)
        {
            Occur();
            if (_isMagic)
            {
                if (magicArmor > -deltaHealth)
                {
                    magicArmor += deltaHealth;
                    if (armorBar != null)
                    {
                        armorBar.setMagicArmor(magicArmor);
                    }
                    deltaHealth = 0;
                    MatchManager.instance.PushFrameData(new FFloatText(actor, FloatTextType.DamageAbsorb, "floating_text_damage_absorb"));
                }
                else
                {
                    deltaHealth += magicArmor;
                    if (armorBar != null)
                    {
                        armorBar.setMagicArmor(0);
                    }
                    // Breaking the pool that does not match isMagic empties its bar value but
                    // keeps the armor.
                    if (isMagic)
                    {
                        _myDestroy();
                    }
                }
            }
            else
            {
                if (physicArmor > -deltaHealth)
                {
                    physicArmor += deltaHealth;
                    if (armorBar != null)
                    {
                        armorBar.setPhysic(physicArmor);
                    }
                    deltaHealth = 0;
                    MatchManager.instance.PushFrameData(new FFloatText(actor, FloatTextType.DamageAbsorb, "floating_text_damage_absorb"));
                }
                else
                {
                    deltaHealth += physicArmor;
                    if (armorBar != null)
                    {
                        armorBar.setPhysic(0);
                    }
                    if (!isMagic)
                    {
                        _myDestroy();
                    }
                }
            }
        }
        return deltaHealth;
    }

    private IEnumerator _onFireArmor(){
        // Opponents are listed once, when the loop starts, so heroes added later are never burned.
        List<Hero> oppHeroes = new List<Hero>();
        Hero.allHeros.ForEach(h => {
            if (h.realTeamID != mHero.realTeamID)
            {
                oppHeroes.Add(h);
            }
        });

        // With lifeTime 3 and burnTimer 1 the loop ticks at 0, 1, 2 and 3, four times in all.
        while(begin <= lifeTime){
            begin += burnTimer;
            for (int i = 0; i < oppHeroes.Count; i++)
            {
                DHero dhero = DisplayManager.instance.GetHero(mHero);
                // Range is measured in 3D between the displayed objects. Heroes without a display
                // object, or already dead, are skipped.
                if (dhero != null && DisplayManager.instance.GetHero(oppHeroes[i]) != null && Vector3.Distance(DisplayManager.instance.GetHero(oppHeroes[i]).transform.position, dhero.gameObject.transform.position) <= _distance && oppHeroes[i].state != HeroState.Dead)
                {
                    oppHeroes[i].AddEffect<OnFire>();
                    OnFire f = oppHeroes[i].AddEffect<OnFire>();
                    // The damage is truncated to an int, so 12.7 becomes 12. Each burn lasts one
                    // burnTimer and ticks once per burnTimer.
                    f.damage = (int)burnDamage;
                    f.fxPos = burnPos;
                    f.time = burnTimer;
                    f.interval = burnTimer;
                    f.fx = armorFX;   
                    f.color = burnColor;
                    f.actor = mHero;
                    f.isMagic = isMagicBurn;
                }

            }
            yield return WaitForSuperAction.Do(this,burnTimer);
        }
        
    }

    public virtual bool IsSameWith(FireArmor armor)
    {
        return actor == armor.actor;
    }

    protected IEnumerator _WaitForSuperAction(float delay, bool canForceQuit = true)
    {
        // Waits at least one frame, then until the scaled time strictly passes delay.
        float time = 0;
        while (true)
        {
            yield return null;
            time += MatchManager.instance.deltaTime * mHero.animationTimeScale;
            if (time > delay)
            {
                break;
            }
        }
    }

    private void _myDestroy(){
        MatchManager.instance.PushFrameData(new FFXDie(_fxID));
        if (armorBar != null)
        {
            // Only the bar value that matches isMagic is cleared here.
            if (isMagic)
            {
                armorBar.setMagicArmor(0);
            }
            else
            {
                armorBar.setPhysic(0);
            }
        }
        MatchBehavior.Destroy(this);
    }
}
