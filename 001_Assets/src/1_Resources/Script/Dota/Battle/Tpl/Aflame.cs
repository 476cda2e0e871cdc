/*
 * Applies or stacks an OnFire effect on a hit target unless the target is immune. Any ImunityArmor
 * on the target that blocks the matching type (magic or physical) cancels the burn and shows an
 * immunity float text. Otherwise the damage grows with the action's levelIndex, and its sign picks
 * which float text is shown. The OnFire settings are copied onto the effect.
 */
using UnityEngine;
using System.Collections.Generic;

public class Aflame : HitEffect {
	public bool addEnergy {
		get {
			return layout.GetBool("addEnergy");
		}
	}
	public int baseDamage {
		get {
			return layout.GetInt("baseDamage");
		}
	}
	public int damageByLv {
		get {
			return layout.GetInt("damageByLv");
		}
	}
	public int interval {
		get {
			return layout.GetInt("interval");
		}
	}
	public int time {
		get {
			return layout.GetInt("time");
		}
	}
	public EffectPos fxPos {
		get {
			return (EffectPos)layout.GetEnum("fxPos");
		}
	}
	public string fx {
		get {
			return layout.GetString("fx");
		}
	}
	public Color color {
		get {
			return layout.GetColor("color");
		}
	}
	public bool isMagic {
		get {
			return layout.GetBool("isMagic");
		}
	}
			
	protected override void _Apply(Hero attacker, Hero target, int discount) {
		bool already = false;
		ImunityType type = isMagic ? ImunityType.MAGIC : ImunityType.PHYSICAL;
        List<ImunityArmor> armors = target.GetComponents<ImunityArmor>();
		// already becomes true if any armor reports immunity; once true, the || skips later
		// IsImunity calls.
		foreach(ImunityArmor armor in armors) {
			already = already || armor.IsImunity(type);
		}
		int damage = 0;
		if(already) {
			MatchManager.instance.PushFrameData(new FFloatText(target, FloatTextType.FT_ANY, isMagic ? "floating_text_magic_imunity" : "floating_text_phy_imunity"));
        } else {
			if(isMagic) {
				damage = baseDamage + damageByLv * mHeroAction.levelIndex;
            } else{
                damage = baseDamage + damageByLv * mHeroAction.levelIndex;
            }
			if(damage < 0) {
				MatchManager.instance.PushFrameData(new FFloatText(target, FloatTextType.FT_DOT, "floating_text_chixushanghai"));
            }
            else {
                MatchManager.instance.PushFrameData(new FFloatText(target, FloatTextType.FT_HEPPY, "floating_text_chixuzhiliao"));
            }

			// 如果施加的目标已有了Aflame，则做叠加处理
			List<OnFire> effects = target.GetComponents<OnFire>();
			// Only the first existing OnFire is updated, and the method returns at once. Its
			// remaining time and damage are increased rather than replaced; every other setting is
			// overwritten by this hit.
			foreach(OnFire effect in effects) {
				effect.addEnergy = addEnergy;
				effect.time += time * 0.01f;
				effect.damage += damage * discount / 100;
				effect.fxPos = fxPos;
				effect.interval = interval * 0.01f;
                effect.color = color;
				effect.actor = mHero;
                effect.isMagic = isMagic;
				return;
			}

			// Reached only when the target has no OnFire, so a fresh one is created at full
			// settings. time and interval are stored in hundredths of a second: time 300 becomes
			// 3.0.
			OnFire fire = target.AddEffect<OnFire>();
			fire.damage = damage * discount / 100;
			fire.fxPos = fxPos;
			fire.time = time * 0.01f;
			fire.interval = interval * 0.01f;
			fire.addEnergy = addEnergy;
			// 只有在第一次初次施加时才有设置Fx
			if(effects.Count == 0) {
				fire.fx = fx;
            }
            else {
				fire.fx = null;
            }
            fire.color = color;
			fire.actor = mHero;
            fire.isMagic = isMagic;
		}
	}
}
