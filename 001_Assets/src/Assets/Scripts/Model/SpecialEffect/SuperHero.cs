/*
 * Defend effect that switches its hero to a super stage. In ONTIME mode, a coroutine waits
 * HeroTime, sets the super stage and a transition state, and plays the transform animation while
 * sliding the hero by offset along x. After delayTime it swaps the displayed skin and returns the
 * hero to NORMAL. In ONHEALTH mode it subscribes to the match's after-attack event and compares
 * the hero's health fraction with HeroHealthPercent. Change passes damage through unchanged. The
 * effect destroys itself when the hero dies and unsubscribes from both events in _Destroy.
 */
using UnityEngine;
using System.Collections;

public class SuperHero : DefendEffect
{
    public float offset = 0;
    public EffectPos effectPos;
    public string Fx;
    public float delayTime = 0;
    public HeroAnimation SuperAnimation;
    public SuperModle SuperModle;
    public float HeroTime = 0;
    public float HeroHealthPercent = 0;
   
    protected override void _Start()
    {
        base._Start();
        mHero.die += new Hero.HeroEventHandler(mHero_die);
        switch (SuperModle)
        {
            case SuperModle.ONTIME:
                StartCoroutine(TimeToSuperHero());
                break;
            case SuperModle.ONHEALTH:
                Match.afterAnyAttack += new HeroAction.HeroActionDetailedEventHandler(HeroAction_afterAnyAttack);
                StartCoroutine(HealthToSuperHero());
                break;
            default:
                break;
        }
    }
    private IEnumerator TimeToSuperHero()
    {
        yield return WaitForSuperAction.Do(this, HeroTime);
        // The stage and the TOSUPER state are set before the delay, so for delayTime the hero
        // slides in the transition state with its old skin.
        mHero.heroStage = Herostage.SUPERSTAGE;
        mHero.state = HeroState.TOSUPER;
        mHero.SetAnimation(SuperAnimation, false);
        StartCoroutine(moveHero());
        yield return WaitForSuperAction.Do(this, delayTime);
        DHero heroshow = DisplayManager.instance.GetHero(mHero);
        // The skin is swapped on the display object only after the delay.
        HeroManager.instance.SetHeroSkin(heroshow.gameObject, mHero);
        mHero.state = HeroState.NORMAL;
    }
    public IEnumerator moveHero()
    {
        Vector3 targePos = mHero.matchObject.position + new Vector3(offset, 0, 0);
        // Speed is set so the slide spans delayTime: an offset of 200 over 2 gives 100. The step
        // passed to MoveTowards is speed times the accumulated time, so it grows each frame.
        float speed = Mathf.Abs(offset / delayTime);
        // Only x is changed; y and z keep the values they had when the slide started.
        Vector3 currentPos = mHero.matchObject.position;
        float time = 0f;
        // The loop ends once the hero is within 1 unit of the target x. While the hero is dead it
        // is not moved, but the loop keeps yielding.
        while (Mathf.Abs(targePos.x - mHero.matchObject.position.x) > 1)
        {
            if (mHero.state != HeroState.DIE)
            {
                time += MatchManager.instance.deltaTime;
                currentPos.x = Mathf.MoveTowards(currentPos.x, targePos.x, speed * time);
                mHero.matchObject.position = currentPos;
            }
             
            yield return null;
        }
        

    }
    private IEnumerator HealthToSuperHero()//按照生命值转换
    {
        yield return null;
    }
    protected override void _Destroy()
    {
        mHero.die -= new Hero.HeroEventHandler(mHero_die);
        Match.afterAnyAttack -= new HeroAction.HeroActionDetailedEventHandler(HeroAction_afterAnyAttack);
        base._Destroy();
    }
    void HeroAction_afterAnyAttack(Hero attacker, System.Collections.Generic.List<Hero> targets, HeroAction action)
    {
        // Runs after every attack in the match, not only attacks on this hero, as long as this
        // hero is alive.
        if (mHero.state != HeroState.DIE)
        {
            float HealthPercent = mHero.health / mHero.maxHealth;
         
            if (HealthPercent < HeroHealthPercent)
            {
                StartCoroutine(HealthToSuperHero());
            }
        }
    }
    private void mHero_die()
    {
       
         MatchBehavior.Destroy(this);
    }
    protected IEnumerator _WaitForSuperAction(float delay, bool canForceQuit = true)
    {
        float time = 0;
        while (true)
        {
            // Yields once per frame and adds the match delta each time, ending when the total
            // passes delay.
            yield return MatchManager.instance.deltaTime;
            time += MatchManager.instance.deltaTime;
            if (time > delay)
                break;
        }
    }

    /// <summary>
    /// Returns the incoming delta as is, so this effect never changes damage.
    /// </summary>
    public override int Change(int deltaHealth, Hero attacker = null, bool isMagic = false)
    {
        return deltaHealth;
    }
}
