/*
 * Slows a target to a stop over slowTime, then freezes it. _Apply starts a coroutine after the
 * miss and immunity checks. The coroutine adds two open-ended speed effects and a slow fx, then
 * each frame lowers both speeds and shifts the color tint. At the end it removes them and adds a
 * Frozen effect, unless the target became Freeze-immune.
 */
using UnityEngine;
using System.Collections;

public class FreezeSlowly : HitEffect
{
	public EffectPos slowFXPos { get { return (EffectPos)layout.GetEnum("slowFXPos"); } }
	public string slowFX { get { return layout.GetString("slowFX"); } }
    public int slowTime { get { return layout.GetInt("slowTime"); } }
    /// <summary>
    /// Hundredths: 200 means 2.0.
    /// </summary>
    private float _slowTime { get { return slowTime * 0.01f; } }
    public int baseLifeTime { get { return layout.GetInt("baseLifeTime"); } }
    public int lifeTimeByLv { get { return layout.GetInt("lifeTimeByLv"); } }
	public EffectPos fxPos { get { return (EffectPos)layout.GetEnum("fxPos"); } }
	public string fx { get { return layout.GetString("fx"); } }
	public Vector3 HSV { get { return layout.GetVector3("HSV"); } }
	public bool hideObject { get { return layout.GetBool("hideObject"); } }

	protected override void _Apply(Hero attacker, Hero target, int discount)
	{
		if (!_CheckMiss(target, ImunityTypeExt.Freeze) && !IsImunityArmor(target, ImunityType.Magic) && !IsImunityArmor(target, ImunityType.NoDuration) && target.state != HeroState.Death)
        {
            StartCoroutine(_ToFreeze(target));
		}
	}

    private IEnumerator _ToFreeze(Hero target) {
        // create hero property effect
        HeroPropertyEffect atkSpdEffect = target.AddEffect<HeroPropertyEffect>();

        // A lifetime of -1; the coroutine destroys these effects itself when the slow ends on a
        // living target.
        atkSpdEffect.lifeTime = -1;
        atkSpdEffect.property = HeroProperty.AtkSpd;
        atkSpdEffect.value = 0;
        atkSpdEffect.isDestroyWhenHeroDie = true;
        atkSpdEffect.actor = mHero;

        HeroPropertyEffect moveSpdEffect = target.AddEffect<HeroPropertyEffect>();

        moveSpdEffect.lifeTime = -1;
        moveSpdEffect.property = HeroProperty.MoveSpd;
        moveSpdEffect.value = 0;
        moveSpdEffect.isDestroyWhenHeroDie = true;
        moveSpdEffect.actor = mHero;

        int fxID = target.AddHeroFX(slowFX, slowFXPos, null, true, false);

        // The starting tint is captured once, so the blend always runs from it to HSV.
        Vector3 hsv = target.animationHSV;
        float time = 0f;
        int value = 0;
        // Ends early if the target dies, and the cleanup and freeze below are then skipped.
        while (time < _slowTime && target.state != HeroState.Death)
        {
            time += MatchManager.instance.deltaTime;
            // The value goes from 0 toward -10000: at 1.0 of 2.0 seconds it is -5000. Mathf.Lerp
            // clamps, so it stops at -10000 even if time overshoots.
            value = (int)Mathf.Lerp(0f, -10000f, time / _slowTime);
            atkSpdEffect.value = value;
            moveSpdEffect.value = value;
            target.SetAnimationTimeScale(target.attackTimeScale);
            target.SetAnimationHSV(Vector3.Lerp(hsv, HSV, time / _slowTime));

            yield return null;
            // Pauses do not advance time, because this loop waits without adding deltaTime.
            while (HeroAction.isAnyPausing)
            {
                yield return null;
            }
        }

        if (target.state != HeroState.Death)
        {
            // The slow effects and fx are removed before Frozen is added.
            MatchBehavior.Destroy(atkSpdEffect);
            MatchBehavior.Destroy(moveSpdEffect);
            MatchManager.instance.PushFrameData(new FFXDie(fxID));
            if (!IsImunityArmor(target, ImunityTypeExt.Freeze))
                _Frozen(target);
        }
    }

	protected void _Frozen(Hero target)
	{
		Frozen frozen = target.AddEffect<Frozen>();

		// Unlike Freeze, this duration is not passed through _CheckTime: 150 plus 25 at level 2
		// gives 2.0.
		frozen.lifeTime = (baseLifeTime + lifeTimeByLv * mHeroAction.levelIndex) * 0.01f;
		frozen.fxPos = fxPos;
		frozen.fx = fx;
		frozen.actor = mHero;
		frozen.HSV = HSV;
		frozen.hideObject = hideObject;
	}

	public override bool IsApplicable(Hero attacker, Hero target)
	{
		return base.IsApplicable(attacker, target);
	}
}
