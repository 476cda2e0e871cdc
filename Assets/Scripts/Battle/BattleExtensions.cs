using UnityEngine;

// Calls some battle files make with fewer arguments than the methods they call declare (older signatures);
// each forwards with the default the rest of the code passes.
public static class BattleExtensions
{
    public static float SetAnimation(this Hero hero, HeroAnimation heroAnimation)
    {
        return hero.SetAnimation(heroAnimation, false);
    }

    public static float SetAnimation(this Hero hero, int heroAnimation, bool loop)
    {
        return hero.SetAnimation((HeroAnimation)heroAnimation, loop);
    }

    public static void SetState(this Hero hero, HeroState state)
    {
        hero.SetState(state, false);
    }

    public static int AddHeroFX(this Hero hero, string fx)
    {
        return hero.AddHeroFX(fx, EffectPos.ON_BODY, null, true, false);
    }

    public static void Apply(this PartialHitEffect effect, Hero attacker, Hero target)
    {
        effect.Apply(attacker, target, 100);
    }

    public static void Shoot(this Ballistic ballistic, Hero attacker, Vector3 target, float flySpeed, float flyHeight, float rotationSpeed, float minDistance, float hitArea)
    {
        ballistic.Shoot(attacker, target, flySpeed, flyHeight, rotationSpeed, minDistance, hitArea, null);
    }
}
