/// <summary>
/// Adds one HeroPropertyEffect to the match object that changes the configured property by an
/// amount that grows with skill level, with isOneTurn set to false.
/// </summary>
public class SpawnHeroPropertyEffect : SpawnPassiveAbility {

    public EffectPos fxPos {
        get { return (EffectPos)layout.GetEnum("fxPos"); }
    }
    public string fx {
        get { return layout.GetString("fx"); }
    }
    public HeroProperty property {
        get { return (HeroProperty)layout.GetEnum("property"); }
    }
    public int baseValue {
        get { return layout.GetInt("baseValue"); }
    }
    public int deltaByLv {
        get { return layout.GetInt("deltaByLv"); }
    }

    protected override void _Spawned() {
		
        HeroPropertyEffect effect = matchObject.AddComponent<HeroPropertyEffect>();
        effect.isOneTurn = false;
        effect.fxPos = fxPos;
        effect.fx = fx;
        effect.property = property;
        // levelIndex is zero-based: baseValue 10 and deltaByLv 5 at skill level 3 give 10 + 5 * 2
        // = 20.
        effect.value = baseValue + deltaByLv * levelIndex;
        effect.actor = mHero;
    }
}
