/// <summary>
/// Copies stun, birth, timing and health settings from the layout into a new NirvanaWatch on the
/// match object, with an attack limit scaled by the hero's skill level.
/// </summary>
public class SpawnNirvanaWatch : SpawnPassiveAbility {

    protected override void _Spawned() {
        NirvanaWatch watch = matchObject.AddComponent<NirvanaWatch>();
        watch.stunFxPos = (EffectPos)layout.GetEnum("stunFxPos");
        watch.stunFx = layout.GetString("stunFx");
        watch.stunRadius = layout.GetInt("stunRadius") * 0.01f;
        watch.stunDelay = layout.GetInt("stunDelay") * 0.01f;
        watch.bornFxPos = (EffectPos)layout.GetEnum("bornFxPos");
        watch.bornFx = layout.GetString("bornFx");
        watch.stunTime = layout.GetInt("stunTime") * 0.01f;
        watch.nextSkill = (SkillPos)layout.GetEnum("nextSkill");
        watch.offsetTimes = layout.GetInt("offsetTimes");
        watch.isMagic = layout.GetBool("isMagic");
        // Unlike stunDelay and stunTime, lifeTime is passed without the hundredths scaling.
        watch.lifeTime = layout.GetInt("lifeTime");
        // Uses the raw skill level, not levelIndex: baseAttackNum 3, level 2 and detalAttackNum
        // 150 give 3 + 3 = 6, truncated to an int.
        watch.maxAttackNum = (int)((layout.GetInt("baseAttackNum") + mHero.dynamicData.skillLvs[(int)layout.GetEnum("skillPos")] * layout.GetInt("detalAttackNum") * 0.01f));
        watch.maxCount = layout.GetInt("maxCount");
        watch.baseHealty = layout.GetInt("baseHealty");
        watch.deltaHealtyByLv = layout.GetInt("deltaHealtyByLv");
        watch.levelIndex = levelIndex;
        watch.fx = layout.GetString("fx");
        watch.hideObject = layout.GetBool("hideObject");
    }
}
