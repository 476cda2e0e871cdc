/*
 * Base for action target selectors: a subclass expands the preferred target into the full list of
 * heroes the action hits, reading its settings by key from the layout component. The legality
 * rules come from a LegalTargetTypeAdjust built in _Awake, so IsLegalTarget and IsConfirmTarget
 * need Awake to have run. The caster is the Hero on the match object's parent.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public abstract class ActionTarget : MatchBehavior
{
    /// <summary>
    /// Every getter here reads its value by key from this component on each access.
    /// </summary>
    public Dynamic_MonoBehaviour layout;

    public float mHitInterval
    {
        // Stored scaled by 100, so 50 reads as 0.5.
        get { return layout.GetInt("hitInterval") * 0.01f; }
    }

    private LegalTargetTypeAdjust _legalAdjust;
    public LegalTargetTypeAdjust legalTargetType
    {
        get { return _legalAdjust; }
    }

    protected override void _Awake()
    {
        base._Awake();
        _legalAdjust = new LegalTargetTypeAdjust(layout.GetLegalTargetType("legalTargetType"));
    }

    public virtual bool IsLegalTarget(Hero target)
    {
        // Checks the side against the caster's team; an Unreachable hero passes only when it is
        // the caster.
        return legalTargetType.IsLegal(mHero, target) && (target.GetComponent<Unreachable>() == null || mHero == target);
    }

    public virtual bool IsConfirmTarget(Hero preferredTarget, Hero target)
    {
        // Uses the same filters, but checks the side against the preferred target's team, which
        // lets the area subclasses keep only heroes on that team.
        return legalTargetType.IsLegalByPreferredTarget(mHero, preferredTarget, target) && (target.GetComponent<Unreachable>() == null || mHero == target);
    }

    private Hero _mHero;
    public Hero mHero
    {
        get
        {
            if (_mHero == null)
            {
                // Cached on first read from the parent object, not from this one.
                _mHero = matchObject.parent.GetComponent<Hero>();
            }
            return _mHero;
        }
    }

    public List<Hero> GetCollaterals(Hero target)
    {
        return _GetCollaterals(target);
    }

    protected abstract List<Hero> _GetCollaterals(Hero target);

    protected override void _Destroy()
    {
        _mHero = null;
    }
}

/// <summary>
/// Wraps one LegalTargetType. A target must be in a listed state, must appear in heroIDs when that
/// list is non-empty, and must not appear in excludeIDs.
/// </summary>
[Serializable]
public class LegalTargetTypeAdjust
{
    private LegalTargetType _legal;

    public LegalTargetTypeAdjust(LegalTargetType legal)
    {
        _legal = legal;
    }

    public bool IsLegalByPreferredTarget(Hero mHero, Hero preferredTarget, Hero target)
    {
        if (!_legal.selfLegal && mHero == target)
            return false;
        if (_legal.heroStates.Exists(ps => ps == target.state) == false)
            return false;
        if (_legal.heroIDs.Count > 0 && _legal.heroIDs.Contains(target.baseData.tplID) == false)
            return false;
        if (_legal.excludeIDs.Length > 0 && Array.Exists(_legal.excludeIDs, it => it == target.baseData.tplID) == true)
            return false;

        // Any side other than BOTH requires the target to share the preferred target's realTeamID.
        if (_legal.side != LegalTargetType.Side.BOTH && preferredTarget.realTeamID != target.realTeamID)
            return false;
        return true;
    }

    public bool IsLegal(Hero mHero, Hero target)
    {
        if (!_legal.selfLegal && mHero == target)
            return false;
        if (_legal.heroStates.Exists(ps => ps == target.state) == false)
            return false;
        if (_legal.heroIDs.Count > 0 && _legal.heroIDs.Contains(target.baseData.tplID) == false)
            return false;
        if (_legal.excludeIDs.Length > 0 && Array.Exists(_legal.excludeIDs, it => it == target.baseData.tplID) == true)
            return false;

        // FRIEND needs the caster's teamID to equal the target's realTeamID, and ENEMY needs them
        // to differ; BOTH skips this check.
        if ((_legal.side == LegalTargetType.Side.FRIEND && mHero.teamID != (target.realTeamID))
        || (_legal.side == LegalTargetType.Side.ENEMY && mHero.teamID == (target.realTeamID)))
            return false;
        return true;
    }
}
