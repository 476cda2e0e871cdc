/*
 * Effects that run through coroutines started from outside. OnDieEffect subclasses supply
 * OnDieAction and clear both removal flags, so the effect stays attached past the hero's death and
 * the end of the order. OnDieResurrect rolls a chance, then after a delay restores a set health
 * and plays a spawn animation. OnEmberEffect, when the hero has shadows, moves the hero to each
 * shadow in turn to strike nearby enemies while it is shielded, may then cast a chosen skill, and
 * clears the shadows. OnPreDieDoAction runs one configured action.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public abstract class OnDieEffect : HeroEffect
{
    public abstract IEnumerator OnDieAction();
    protected override void _Start()
    {
        base._Start();
        // Setting these after base._Start still works, because the handlers read the flags only
        // when their events fire.
        this.bcm = false;
        this.bcn = false;
    }
}

public class OnDieResurrect : OnDieEffect
{
    public int health = 0;
    public int probability;
    public string fx;
    public int delay = 200;

    HeroAnimation _onDieSpawnAnimation;
    public HeroAnimation onDieSpawnAnimation
    {
        set
        {
            this._onDieSpawnAnimation = value;
        }
    }

    public bool AdjustResurrect()
    {
        // probability is on a 0 to 10000 scale: a value of 2500 passes only for rolls below 2500.
        // A failed roll removes the effect at once.
        bool r = mHero.FixRandom(0, 10000) < this.probability;
        if (!r)
            Destroy(this);

        return r;
    }

    public override IEnumerator OnDieAction()
    {
        yield return StartCoroutine(_Resurrect());
    }

    IEnumerator _Resurrect()
    {
        // delay is in hundredths of a second, so the default 200 waits 2 seconds.
        yield return WaitForSuperAction.Do(this, this.delay * 0.01f);
        mHero.AddHeroFX(fx, fxPos, null, true);
        mHero.SetHealth(this.health, true);

        // Waits for the duration that SetAnimation returns before the hero is set back to
        // standing.
        yield return WaitForSuperAction.Do(this, mHero.SetAnimation(this._onDieSpawnAnimation));
        mHero.ResetAnimationColor();
        mHero.SetState(HeroState.Standing);
        Destroy(this);
    }
}
//--------------------------------------------------
public class OnEmberEffect : OnDieEffect
{
    public float radius;
    public float timer;
    public bool canDoEffect;
    public List<Hero> oppHeros = new List<Hero>();
    public HeroAnimation AttackAnimation;
    public string attackFx;
    public EffectPos EffectPos;
    public HeroAction action;
    public SkillPos SkillPos;
    public HeroAction thisAction;
    public bool _isDestroyWhenHeroDie = true, _isDestroyWhenOrderOver = true;

    protected override void _Start()
    {
        // One cleanup handler is attached to order end, hero death and quitting. Both flags are
        // set true here, so each of these events clears the shadows and removes the effect.
        _dotaProxy.onCurrentOrderOver += _dotaProxy_onCurrentOrderOver;
        mHero.die += _dotaProxy_onCurrentOrderOver;
        _dotaProxy.onQuit += _dotaProxy_onCurrentOrderOver;
        _isDestroyWhenHeroDie = true;
        _isDestroyWhenOrderOver = true;
        
        base._Start();

    }

    public override IEnumerator OnDieAction()
    {
        Hero.allHeros.ForEach(h =>
        {
            if (h.realTeamID != mHero.teamID)
            {
                oppHeros.Add(h);
            }
        });

        // The blast runs only when the hero has shadows. oppHeros gathers every hero whose
        // realTeamID differs from this hero's teamID.
        canDoEffect = mHero.shadowLists.Count > 0;
        
        if (canDoEffect)
        {
            yield return StartCoroutine(boomEmbers());
        }
    }

    void _dotaProxy_onCurrentOrderOver()
    {
        if (_isDestroyWhenOrderOver || _isDestroyWhenHeroDie)
        {
            if (mHero.shadowLists.Count != 0)
            {
                for (int i = 0; i < mHero.shadowLists.Count; i++)
                {
                    // Each shadow is returned to the pool and destroyed, and the lists are cleared
                    // afterwards.
                    Pool.Recycle(mHero.shadowLists[i]);
                    Destroy(mHero.shadowLists[i]);
                }
                mHero.shadowLists.Clear();
            }
            if (mHero.shadows.Count != 0)
            {
                for (int j = 0; j < mHero.shadows.Count; j++)
                {
                    Pool.Recycle(mHero.shadows[j]);
                    Destroy(mHero.shadows[j]);
                }
                mHero.shadows.Clear();
            }
            Destroy(this);
        }
    }

    #region boomEmbers
    public IEnumerator boomEmbers()
    {
        // While the hero moves between shadows it is hidden, unreachable, unable to act, immune to
        // both damage types and marked Exiled. These guards are removed after the loop.
        mHero.SetAnimationActive(false);
        var effect = mHero.AddEffect<Unreachable>();
        var Exile = mHero.AddEffect<CannotAction>();
        ImunityArmor ia = mHero.AddEffect<ImunityArmor>();
        ia.isPhy = true;
        ia.isMagic = true;
        ia.isNoDuration = true;
        ia.lifeTime = 10;
        mHero.state = HeroState.Exiled;
        canDoEffect = false;
        if (mHero.shadowLists.Count != 0)
        {
            for (int i = 0; i < mHero.shadowLists.Count; i++)
            {
                if (mHero.matchObject != null)
                {
                    if (mHero.shadowLists[i] != null)
                    {
                        mHero.matchObject.position = mHero.shadowLists[i].transform.position;
                        this.mHero.SetAnimation(AttackAnimation);

                        int fxID = MatchManager.instance.fxID;
                        MatchManager.instance.PushFrameData(new FMFXBirth(fxID, this.thisAction, attackFx,
                            mHero.shadowLists[i].transform.position));

                        mHero.shadowLists[i].SetActive(false);

                        for (int j = 0; j < oppHeros.Count; j++)
                        {
                            // Only horizontal distance counts: with the shadow at x 5, an enemy at
                            // x 3 is hit when radius exceeds 2.
                            if (Mathf.Abs(oppHeros[j].position.x - mHero.shadowLists[i].transform.position.x) < radius)
                            {
                                MatchManager.instance.match.PushEffects(this.thisAction, new List<Hero>() { oppHeros[j] }, 100, mHero.randomIndex);
                            }
                        }

                    }

                }
                // The wait happens for every shadow entry, null ones included.
                yield return WaitForSuperAction.Do(this, timer);
            }
            mHero.state = HeroState.Standing;
            mHero.SetAnimationActive(true);
            Destroy(effect);
            Destroy(Exile);
            Destroy(ia);
            if (mHero.state !=HeroState.Dying)
            {
                this.action = mHero.actions.Find(a => a.skillPos == SkillPos);
                int index = (int)SkillPos;
                // The skill level is read at the SkillPos index. An index past the end of the
                // array gives 0, negative levels count as 0, and the follow-up action runs only at
                // a level above 0.
                int level = this.mHero.dynamicData.skillLvs.Length <= index ? 0 : Mathf.Max(0, this.mHero.dynamicData.skillLvs[index]);
                if (level > 0)
                {
                    yield return StartCoroutine(this.action.CoroutineDo());
                }
                
            }

        }
        // The restore is repeated here so it also happens when there were no shadows; the null
        // checks skip guards that Unity already reports as destroyed.
        mHero.state = HeroState.Standing;
        mHero.SetAnimationActive(true);

        if (effect != null)
        {
            Destroy(effect);
        }
        if (Exile != null)
        {
            Destroy(Exile);
        }
        if (ia != null)
        {
            Destroy(ia);
        }
        

        for (int i = 0; i < mHero.shadowLists.Count; i++)
        {
            Destroy(mHero.shadowLists[i]);
        }
        for (int j = 0; j < mHero.shadows.Count; j++)
        {
            Destroy(mHero.shadows[j]);
        }

        mHero.shadowLists.Clear();
        mHero.shadows.Clear();
    }
    #endregion
}
//--------------------------------------------------
public class OnPreDieDoAction : OnPreDieEffect
{
    public HeroAction action;

    public override IEnumerator OnPreDieAction()
    {
        if (this.action == null)
        {
            // When no action is assigned, an error is logged before the call below.
            Debug.LogError("OnPreDieDoAction δ����ִ�ж���");
        }
        yield return StartCoroutine(this.action.CoroutineDo());
    }

}
