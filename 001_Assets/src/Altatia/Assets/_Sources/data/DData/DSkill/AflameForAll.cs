/*
 * Applies a fire-over-time effect whose meaning depends on teams. On an ally of the attacker it
 * attaches an OnFire effect carrying a healing amount. On anyone else it first checks the target's
 * ImunityArmor components and either shows an immunity float text or attaches an OnFire carrying
 * damage. Numeric layout fields are stored as integers and scaled by 0.01, and both branches scale
 * the level-based amount by discount percent.
 */
using System.Text;
using UnityEngine;
using Basic;

/// <summary>
/// 持续火焰造成伤害,负面效果。
/// </summary>
public class AflameForAll : HitEffect
{
	public float baseDamage
	{
		get{ return layout.GetInt("baseDamage") * 0.01f;}
	}
	
	public float damageByLv
	{
		get{ return layout.GetInt("damageByLv") * 0.01f;}
	}
	
	public float baseCure
	{
		get{ return layout.GetInt("baseCure") * 0.01f;}
	}
	
	public float cureByLv
	{
		get{ return layout.GetInt("cureByLv") * 0.01f;}
	}
	
	public string damageFx
	{
		get{ return layout.GetString("damageFx");}
	}

	public EffectPos damageFxPos
	{
		get{ return (EffectPos) layout.GetEnum("damageFxPos");}
	}

	public string cureFx
	{
		get{ return layout.GetString("cureFx");}
	}

	public EffectPos cureFxPos
	{
		get{ return (EffectPos) layout.GetEnum("cureFxPos");}
	}

	public bool isMagic 
	{
		get{ return layout.GetBool("isMagic");}
	}

	public float interval
	{
		get{ return layout.GetInt("interval") * 0.01f;}
	}
	
	public float time
	{
		get{ return layout.GetInt("time") * 0.01f;}
	}
	
	protected override void _Apply(Hero attacker, Hero target, int discount)
	{
		// Compares the target's realTeamID with the attacker's teamID, so the same configured
		// effect heals allies and burns everyone else.
		if( target.realTeamID == attacker.teamID)
		{
			//持续治疗
			int cureValue =  (int)(baseCure + cureByLv * mHeroAction.levelIndex);
			MatchManager.instance.PushFrameData(new FFloatText(target, FloatTextType.buff, "floating_text_chixuzhiliao"));
			OnFire ef = target.AddEffect<OnFire>();
			// The healing amount goes into the damage field of OnFire. The math is integer:
			// truncated amount times discount, divided by 100. Example: baseCure 5.0, cureByLv 1.0
			// and levelIndex 3 give 8, and discount 50 gives 8*50/100 = 4.
			ef.damage = cureValue * discount/100;
			ef.fx = cureFx;
			ef.fxPos = cureFxPos;
			ef.time = time;
			ef.interval = interval;
			ef.actor = mHero;
			ef.isMagic = isMagic;
		}
		else
		{
			//普通火焰点燃
			int damageValue = (int) (baseDamage + damageByLv * mHeroAction.levelIndex);
			bool isImunity = false;
			ImunityType constType = isMagic?ImunityType.Magic:ImunityType.Phy;
			var imunityList = target.GetComponents<ImunityArmor>();
			// One ImunityArmor reporting immunity to the effect's type (magic when isMagic,
			// otherwise physical) is enough to block the burn. With no ImunityArmor components the
			// burn applies.
			foreach(var imunity in imunityList)
			{
				isImunity = isImunity || imunity.IsImunity(constType);
			}
			
			if(isImunity)
			{
				
				MatchManager.instance.PushFrameData(new FFloatText(target, FloatTextType.dot_immunity, isMagic?"floating_text_magic_imunity":"floating_text_phy_imunity"));
				
			}
			else
			{
				MatchManager.instance.PushFrameData(new FFloatText(target, FloatTextType.buff, "floating_text_chixushanghai"));
				OnFire ef = target.AddEffect<OnFire>();
				ef.damage = damageValue * discount/100;
				ef.fx = damageFx;
				ef.fxPos = damageFxPos;
				ef.time = time;
				ef.interval = interval;
				ef.actor = mHero;
				ef.isMagic = isMagic;
			}
		}
	}
}
