using System.Collections;
using System.Collections.Generic;

// The hit of a QTE action (a behaviour of the hero's QTE action object): after delayTime (1/100 s of match time) every
// living target loses deltaHurt health, a boss deltaSuperHurt.
public class QteEffect : MatchBehavior
{
    public void ApplyEffect(Hero hero, List<Hero> targets, int deltaHurt, int deltaSuperHurt, int delayTime)
    {
        StartCoroutine(_Apply(hero, new List<Hero>(targets), deltaHurt, deltaSuperHurt, delayTime));
    }

    private IEnumerator _Apply(Hero hero, List<Hero> targets, int deltaHurt, int deltaSuperHurt, int delayTime)
    {
        if (delayTime > 0)
        {
            yield return WaitForSuperAction.Do(this, delayTime * Hero.TO_SECOND, true);
        }
        foreach (Hero target in targets)
        {
            if (target == null || target.state == HeroState.DIE) { continue; }
            int hurt = target.isBoss ? deltaSuperHurt : deltaHurt;
            if (hurt <= 0) { continue; }
            target.SetHealth(target.health - hurt, false);
            MatchManager.instance.PushFrameData(new FFloatText(target, FloatTextType.Crit, hurt));
        }
    }
}
