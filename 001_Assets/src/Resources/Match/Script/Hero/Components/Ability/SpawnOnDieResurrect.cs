/// <summary>
/// Adds an OnDieResurrect to the match object with a probability and health that grow with skill
/// level, plus the effect, delay and spawn animation from the layout.
/// </summary>
public class SpawnOnDieResurrect : SpawnPassiveAbility {

    public EffectPos fxPos {
        get { return (EffectPos)layout.GetEnum("fxPos"); }
    }
    public string fx {
        get { return layout.GetString("fx"); }
    }
    public int baseProbability {
        get { return layout.GetInt("baseProbability"); }
    }
    public int probabilityByLv {
        get { return layout.GetInt("probabilityByLv"); }
    }
    public int baseHealth {
        get { return layout.GetInt("baseHealth"); }
    }
    public int HealthByLv {
        get { return layout.GetInt("HealthByLv"); }
    }
    public int delay {
        get { return layout.GetInt("delay"); }
    }
    public HeroAnimation spawnAnimation {
        get { return (HeroAnimation)layout.GetEnum("spawnAnimation"); }
    }

    protected override void _Spawned() {
        OnDieResurrect effect = matchObject.AddComponent<OnDieResurrect>();
        effect.fxPos = fxPos;
        effect.fx = fx;
        // delay is passed raw, without the hundredths scaling that other spawners use for times.
        effect.delay = delay;
        // At level index 2, a base of 30 plus 10 per level gives 50.
        effect.probability = baseProbability + probabilityByLv * levelIndex;
        effect.health = baseHealth + HealthByLv * levelIndex;
        effect.onDieSpawnAnimation = spawnAnimation;
    }
}
