/// <summary>
/// Adds the same level-scaled property effect as the unconditional spawner, but only for a summoned
/// hero whose summoning actor has heroStage Level1.
/// </summary>
public class SpawnHeroPropertyEffectByHeroStage : SpawnPassiveAbility {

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
		// A hero without a Summoned component, or whose Summoned has no actor, gets nothing.
		if (mHero.GetComponent<Summoned> () != null) {
			Summoned summoned = mHero.GetComponent<Summoned> ();
			if (summoned.actor != null) {
				Herostage type = summoned.actor.heroStage;
				// Normal and every stage other than Level1 fall through without adding an effect.
				switch (type) {
				case Herostage.Normal:
					break;
				case Herostage.Level1:
					HeroPropertyEffect effect = matchObject.AddComponent<HeroPropertyEffect>();
					effect.isOneTurn = false;
					effect.fxPos = fxPos;
					effect.fx = fx;
					effect.property = property;
					// The value grows by deltaByLv for each skill level above the first.
					effect.value = baseValue + deltaByLv * levelIndex;
					effect.actor = mHero;
					break;
				default:
					break;
				}
			}
		}
    }
}
