/// <summary>
/// Fire passive: after the hero's data is ready, it needs a Summoned component on the hero. It
/// reads the summoning actor's grade and the level of that actor's action at the configured skill
/// position. If the grade reaches the configured minimum, it adds a FireEffect with per-tick
/// damage, duration, radius and effects taken from the layout. Without a Summoned component,
/// nothing is added.
/// </summary>
public class SpawnFireEffect : SpawnPassiveAbility {

	// 需要的技能等级
	public int grade{ get { return layout.GetInt("grade"); } }
	// 点燃效果
	public string Fx{ get { return layout.GetString("Fx"); } }
	public EffectPos FxPos{ get { return (EffectPos)layout.GetEnum("FxPos"); } }
	// 伤害特效
	public string attackFx{ get { return layout.GetString("attackFx"); } }
	public EffectPos attackFxPos{ get { return (EffectPos)layout.GetEnum("attackFxPos"); } }
	// 伤害公式（每跳伤害）： 基本伤害 + 技能等级 * 技能等级加成
	public float baseDamage{ get {return layout.GetInt("baseDamage") * 0.01f; } }
	//每阶伤害加成
	public float detalDamageByLevel{ get {return layout.GetInt("detalDamageByLevel") * 0.01f; } }
	// 技能等级参考技能
	public SkillPos _OwnskillPos{ get {return (SkillPos)layout.GetEnum("_OwnskillPos"); } }
	// 持续时间
	public float maxTime{ get { return layout.GetInt("maxTime") * 0.01f;} }
	// 伤害半径
	public float hurtRadius{ get { return layout.GetInt("hurtRadius") * 0.01f; } }

    protected override void _Spawned() {
		int _grade = 0;
		int _SkillLevel = 0;
		Summoned sum = mHero.GetComponent<Summoned> ();
		if (sum != null) {
			_SkillLevel = sum.actor.actions.Find (p => p.skillPos == _OwnskillPos).levelIndex;
			_grade = sum.actor.grade;
		} else {
			return;
		}
		if (_grade < grade) {
			return;
		}
		FireEffect fire = matchObject.AddComponent<FireEffect>();
		// Scaled values are stored in hundredths: baseDamage 500 and detalDamageByLevel 150 at
		// level 2 give 5 + 2 * 1.5 = 8, and the cast truncates any fraction.
		fire.hurtDamage = (int)(baseDamage + _SkillLevel * detalDamageByLevel);
		fire.maxTime = maxTime;
		fire.fx = Fx;
		fire.fxPos = FxPos;
		fire.hurtFx = attackFx;
		fire.hurtFxPos = attackFxPos;
		fire.hurtRadius = hurtRadius;
    }
}
