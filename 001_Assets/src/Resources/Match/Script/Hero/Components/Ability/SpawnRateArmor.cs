/// <summary>
/// Attaches a RateArmor to the owner or, in team mode, to each hero sharing its real team. The rate
/// and lifetime scale with the owner's skill level, and flags choose whether it acts on magic or
/// physical damage.
/// </summary>
public class SpawnRateArmor : SpawnPassiveAbility {

    public EffectPos fxPos {
        get { return (EffectPos)layout.GetEnum("fxPos"); }
    }
    public string fx {
        get { return layout.GetString("fx"); }
    }

    public int baseRate{ get { return layout.GetInt("baseRate"); } }
    public int rateByLv{ get { return layout.GetInt("rateByLv"); } }

    public int baseLifeTime{ get { return layout.GetInt("baseLifeTime"); } }
    public int lifeTimeByLv{ get { return layout.GetInt("lifeTimeByLv"); } }

    public bool isMagic{ get { return layout.GetBool("isMagic"); } }
    public bool isPhy{ get { return layout.GetBool("isPhy"); } }

    public bool isTeamMode{ get {return layout.GetBool("isTeamMode"); } }

    protected override void _Spawned() {
        if (isTeamMode) {
            foreach (var hero in Hero.allHeros) {
                if (hero.realTeamID == mHero.realTeamID) {
                    _AttachEffect(hero);
                }
            }
        } else { 
            _AttachEffect(mHero);
        }
    }

    private void _AttachEffect(Hero hero) {
        RateArmor effect = hero.matchObject.AddComponent<RateArmor>();
        effect.fxPos = fxPos;
        effect.armorFX = fx;
        // The rate is stored in ten-thousandths: 1500 + 250 * 2 gives 0.2.
        effect.rate = (baseRate + rateByLv * levelIndex) * 0.0001f;
        // Lifetime is in hundredths of a second.
        effect.lifeTime = (baseLifeTime + lifeTimeByLv * levelIndex) * 0.01f;
		effect.influentMagic = isMagic;
		effect.influentPhy = isPhy;
        // actor stays the owner even when the armor sits on a teammate.
        effect.actor = mHero;
    }
}
