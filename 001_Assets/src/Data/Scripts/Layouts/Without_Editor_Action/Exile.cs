/*
 * Puts an Exiled effect on a target and shows an exile or imprison label. The duration comes from
 * level and _CheckTime. When hitTargetType is Self, the attacker is exiled in _BeforeApply
 * instead, before per-target handling.
 */
using UnityEngine;

public class Exile : HitEffect
{
    public bool isImprison { get { return layout.GetBool("isImprison"); } }
    public bool hideObject { get { return layout.GetBool("hideObject"); } }
    public bool mustSuccess { get { return layout.GetBool("mustSuccess"); } }
    public EffectPos fxPos { get { return (EffectPos)layout.GetEnum("fxPos"); } }
    public string fx { get { return layout.GetString("fx"); } }
    public int baseValue { get { return layout.GetInt("baseValue"); } }
    public int deltaByLv { get { return layout.GetInt("deltaByLv"); } }

    protected override void _BeforeApply(Hero attacker, System.Collections.Generic.List<Hero> targets)
    {
        // Other hit target types do nothing here.
        switch (hitTargetType)
        {
            case HitTargetType.Self:
                _Exile(attacker);
                break;
        }
    }

    private void _Exile(Hero target)
    {
        Exiled exiled = target.AddEffect<Exiled>();

        exiled.fx = fx;
        exiled.fxPos = fxPos;
        // Hundredths: 200 plus 50 at level 2 gives 3.0, which is then passed through _CheckTime
        // with the target.
        exiled.lifeTime = _CheckTime((baseValue + deltaByLv * mHeroAction.levelIndex) * 0.01f, target);
        exiled.actor = mHero;
        exiled.hideObject = hideObject;
    }

    protected override void _Apply(Hero attacker, Hero target, int discount)
    {
        // Reads as (not missed and not Exile-immune) or mustSuccess, so mustSuccess bypasses both
        // checks. The miss check uses the Imprison type, and the immunity check uses the Exile
        // type.
        if (!_CheckMiss(target, ImunityTypeExt.Imprison) && !IsImunityArmor(target, ImunityTypeExt.Exile) || mustSuccess)
        {
            _Exile(target);
            // The label follows isImprison; the effect is the same either way.
            MatchManager.instance.PushFrameData(new FFloatText(target, FloatTextType.Exile, isImprison ? "floating_text_imprison" : "floating_text_exile", new string[0]));
        }
    }

    public override bool IsApplicable(Hero attacker, Hero target)
    {
        return base.IsApplicable(attacker, target);
    }
}
