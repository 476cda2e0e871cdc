/*
 * Grants energy when the owning hero action is used. With affectTarget off, the attacker gains the
 * flat amount after every attack of the action. With it on, each target hit gains the amount,
 * scaled by discount.
 */
using System.Collections.Generic;

public class AddEnergy : HitEffect {
	public bool affectTarget {
		get {
			return layout.GetBool("affectTarget");
		}
	}
	public int baseEnergy {
		get {
			return layout.GetInt("baseEnergy");
		}
	}
	public int energyByLv {
		get {
			return layout.GetInt("energyByLv");
		}
	}

	protected override void _Awake() {
		base._Awake();
		if(!affectTarget) {
			mHeroAction.afterAttack += mHeroAction_afterAttack;
		}
	}
	void mHeroAction_afterAttack(Hero attacker, List<Hero> targets, HeroAction action) {
		attacker.energy += baseEnergy + energyByLv * mHeroAction.levelIndex;
	}
	protected override void _Destroy() {
		if(!affectTarget) {
			mHeroAction.afterAttack -= mHeroAction_afterAttack;
		}
		base._Destroy();
	}
	protected override void _Apply(Hero attacker, Hero target, int discount) {
		// discount is a percent with integer truncation. Example: baseEnergy 10, energyByLv 5,
		// levelIndex 2, discount 50 gives (10 + 10) * 50 / 100 = 10.
		int add = (baseEnergy + energyByLv * mHeroAction.levelIndex ) * discount / 100;
		if(add < 0) {
			MatchManager.instance.PushFrameData(new FFloatText(target, FloatTextType.FT_ANY, add, false));
		}
		target.energy += add;
	}
	public override bool IsApplicable(Hero attacker, Hero target) {
		return affectTarget && base.IsApplicable(attacker, target);
	}
}
