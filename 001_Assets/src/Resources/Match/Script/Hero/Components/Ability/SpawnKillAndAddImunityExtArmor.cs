/// <summary>
/// Attaches a KillAndAddImunityExtArmor to the owning hero alone or, in team mode, to each hero on
/// the owner's real team. Its armor, energy and lifetime are scaled by the owner's skill level.
/// </summary>
public class SpawnKillAndAddImunityExtArmor : SpawnPassiveAbility {

    public EffectPos fxPos {
        get { return (EffectPos)layout.GetEnum("fxPos"); }
    }
    public string fx {
        get { return layout.GetString("fx"); }
    }

    public int baseValue{ get { return layout.GetInt("baseValue"); } }
    public int valueByLv{ get { return layout.GetInt("valueByLv"); } }

    public int baseLifeTime{ get { return layout.GetInt("baseLifeTime"); } }
    public int lifeTimeByLv{ get { return layout.GetInt("lifeTimeByLv"); } }

    public int baseEnergy{ get { return layout.GetInt("baseEnergy"); } }
    public int energyByLv{ get { return layout.GetInt("energyByLv"); } }

    public bool isTeamMode{ get {return layout.GetBool("isTeamMode"); } }

    public int count{ get {return layout.GetInt("count"); } }

    protected override void _Spawned() {
        if (isTeamMode) {
            // Matching uses realTeamID, and each hero in allHeros that shares it gets a separate
            // component on its own match object.
            foreach (var hero in Hero.allHeros) {
				if (hero.realTeamID == mHero.realTeamID) {
					_AttachEffect (hero);
                }
            }
        } else { 
            _AttachEffect(mHero);
        }
    }

    /// <summary>
    /// Every scaled value uses the owner's levelIndex, not the target's, and count is copied
    /// unscaled.
    /// </summary>
    private void _AttachEffect(Hero hero) {
        KillAndAddImunityExtArmor effect = hero.matchObject.AddComponent<KillAndAddImunityExtArmor>();
        effect.armor = baseValue + valueByLv * levelIndex;
		effect.count = count;
        effect.addEnergy = baseEnergy + energyByLv * levelIndex;
        // Lifetime is in hundredths of a second: 200 + 100 * 1 gives 3 seconds.
        effect.lifeTime = (baseLifeTime + lifeTimeByLv * levelIndex) * 0.01f;
        effect.fxPos = fxPos;
        effect.fx = fx;
        effect.extImunity = layout.GetEnums("extImunity");
    }
}
