/*
 * Effects that decide, through IsLegalAttacker, whether a given attacker may act on the hero
 * carrying them. CannotAction always allows, Unreachable never does, Summoned refuses in defense
 * mode, and LimitTimes caps attackers of one template.
 */
using UnityEngine;

public class CannotAction : TargetEffect {

    /// <summary>
    /// Always true. Rush adds this effect to its caster for the length of the dash.
    /// </summary>
    public override bool IsLegalAttacker(Hero attacker) {
        return true;
    }
}
/// <summary>
/// 限制对方释放法术的数量为1
/// </summary>
public class LimitTimes : TargetEffect {

    public int tplID;
    public int count;
    public int maxCount = 1;

    protected override void _Start() {
        base._Start();
        // Set after base._Start so the limit stays in force after the hero dies.
        isDestroyOnHeroDie = false;
    }
    public override bool IsLegalAttacker(Hero attacker) {
        // An attacker with another tplID is always allowed. A matching one is allowed only while
        // count is below maxCount, so with maxCount 1 it is refused once count reaches 1.
        return (attacker.dynamicData.tplID != tplID) || count < maxCount;
    }
}

/// <summary>
/// 幻象。蛇精
/// </summary>
public class Summoned : TargetEffect {

    //是否是不一样的英雄
    public bool isNotTheSame;
    public Hero actor;
    public bool isDefenseMode;

    public float duration;
    public string summonFX;
    public EffectPos summonPos;
    /// <summary>
    /// 当施加者死亡时，自己销毁
    /// </summary>
    public bool destroyWhenActorDie;

    protected override void _Start() {
        // A zero or negative duration leaves the summon in place until something else destroys it.
        if (duration > 0) {
            WaitForSuperAction.Do(this, duration, _Dispose);
        }
        mHero.state = HeroState.IDLE;

        mHero.AddHeroFX(summonFX, summonPos, null, true, false);
        base._Start();
    }
    void _Dispose() {
        MatchBehavior.Destroy(this);
    }

    protected override void _Destroy() {
        // Ending the effect ends the summon through SummonDie.
        mHero.SummonDie();
        base._Destroy();
    }

    public override bool IsLegalAttacker(Hero attacker) {
        return !isDefenseMode;
    }
}
/// <summary>
/// 状态影响器基类
/// </summary>
public abstract class TargetEffect : HeroEffect {
    public abstract bool IsLegalAttacker(Hero attacker);
}
/// <summary>
/// 不可选中
/// </summary>
public class Unreachable : TargetEffect {
    public override bool IsLegalAttacker(Hero attacker) {
        return false;
    }
}
