/// <summary>
/// Adds a PartnerPropertyEffect with the hero as actor. It changes the configured property by a
/// level-scaled value for targets the legal-target filter allows, after a configured delay.
/// </summary>
public class SpawnPartnerPropertyEffect : SpawnPassiveAbility {

    public float _delayTime {
        // The delay is stored in hundredths of a second, so 150 gives 1.5.
        get { return layout.GetInt("_delayTime") * 0.01f; }
    }
    public EffectPos fxPos {
        get { return (EffectPos)layout.GetEnum("fxPos"); }
    }
    public string fx {
        get { return layout.GetString("fx"); }
    }
    public HeroProperty property {
        get { return (HeroProperty)layout.GetEnum("property"); }
    }
    public LegalTargetType legalTargetType {
        get { return layout.GetLegalTargetType("legalTargetType"); }
    }
    public int baseValue {
        get { return layout.GetInt("baseValue"); }
    }
    public int deltaByLv {
        get { return layout.GetInt("deltaByLv"); }
    }

    protected override void _Spawned() {
        PartnerPropertyEffect effect = matchObject.AddComponent<PartnerPropertyEffect>();
        effect.delayTime = _delayTime;
        effect.fxPos = fxPos;
        effect.fx = fx;
        effect.property = property;
        effect.legalTargetType = legalTargetType;
        // Level index 0 gives baseValue, and each further level adds deltaByLv.
        effect.value = baseValue + deltaByLv * levelIndex;
        effect.actor = mHero;
    }
}
