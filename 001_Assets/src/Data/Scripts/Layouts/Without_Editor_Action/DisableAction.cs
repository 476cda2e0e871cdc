/*
 * Adds an ActionByDamageType component to the target, with physical and magic legality flags from
 * the layout. It pairs the component with a HeroComponentDisposer effect that is given the
 * component, a duration, fx and the owner as actor.
 */
using UnityEngine;

public class DisableAction : HitEffect
{
    public EffectPos fxPos { get { return (EffectPos)layout.GetEnum("fxPos"); } }
    public string fx { get { return layout.GetString("fx"); } }
    public int baseLifeTime { get { return layout.GetInt("baseLifeTime"); } }
    public int deltaByLv { get { return layout.GetInt("deltaByLv"); } }
    public bool disablePhyDamage { get { return layout.GetBool("disablePhyDamage"); } }
    public bool disableMagicDamage { get { return layout.GetBool("disableMagicDamage"); } }

    protected override void _Apply(Hero attacker, Hero target, int discount)
    {
        ActionByDamageType actionByDamageType = target.matchObject.AddComponent<ActionByDamageType>();
        // The flags are inverted: disablePhyDamage set to true makes physical damage not legal.
        actionByDamageType.isPhyLegal = !disablePhyDamage;
        actionByDamageType.isMagicLegal = !disableMagicDamage;
        HeroComponentDisposer disposer = target.AddEffect<HeroComponentDisposer>();

        disposer.fx = fx;
        // Hundredths: 300 plus 50 per level at level 2 gives 4.0.
        disposer.time = (baseLifeTime + mHeroAction.levelIndex * deltaByLv) * 0.01f;
        disposer.component = actionByDamageType;
        disposer.actor = mHero;
    }
}
