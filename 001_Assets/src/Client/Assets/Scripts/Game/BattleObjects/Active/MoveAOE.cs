/*
 * Moves the hero sideways from its spot toward the battle edge it faces, hitting legal targets
 * near it at a fixed interval, then brings it back. Attack picks the end point, starts
 * _MoveToTargetPosition without waiting for it, and then waits for an estimate of the whole move.
 * _MoveToTargetPosition waits the fx delay and moves out. It then returns one of two ways: by
 * walking back, which also hits, or, when the layout flag isUpMode is set, by rising, jumping
 * above home and dropping. Every loop waits through the shared pause flags and ends early on
 * forceQuit, after which only the height is restored.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MoveAOE : HeroAction
{
    private bool _isFacingRight;
    /// <summary>
    /// Layout values are stored as integers in hundredths, so a stored 250 reads as 2.5. The other
    /// scaled getters below follow the same rule.
    /// </summary>
    public float distance
    {
        get
        {
            return layout.GetInt("distance") * 0.01f;
        }
    }
    public float moveSpeed
    {
        get
        {
            return layout.GetInt("moveSpeed") * 0.01f;
        }
    }
    public float hitRadius
    {
        get
        {
            return layout.GetInt("hitRadius") * 0.01f;
        }
    }
    public float hitInterval
    {
        get
        {
            return layout.GetInt("hitInterval") * 0.01f;
        }
    }
    /// <summary>
    /// Its y raises the path of the move. Its x widens or narrows the edge limit used in Attack.
    /// </summary>
    public Vector3 endPointOffset
    {
        get
        {
            return layout.GetVector3("endPointOffset");
        }
    }

    private float _fxDelay
    {
        get { return layout.GetInt("fxDelay") * 0.01f; }
    }

    private float _moveAnimationDelay
    {
        get { return layout.GetInt("moveAnimationDelay") * 0.01f; }
    }

    protected override IEnumerator Attack(List<Hero> targets)
    {
        Log.Debug ("=============>> do Action!!!");
        _isFacingRight = mHero.isFacingRight;
        Vector3 homePosition = mHero.matchObject.position;
        Vector3 toPosition;
        // The end point is clamped to half the battle width plus endPointOffset.x on the facing
        // side. Example: home x 3, distance 5 and a limit of 6 give an end x of 6, not 8.
        if (_isFacingRight)
        {
            toPosition = new Vector3(Mathf.Min(homePosition.x + distance, GameConfig.BATTLE_WIDTH / 2 + endPointOffset.x), homePosition.y + endPointOffset.y, homePosition.z);
        }
        else
        {
            toPosition = new Vector3(Mathf.Max(homePosition.x - distance, -GameConfig.BATTLE_WIDTH / 2 - endPointOffset.x), homePosition.y + endPointOffset.y, homePosition.z);
        }
        StartCoroutine(_MoveToTargetPosition(homePosition, toPosition));
        // The wait is the travel time out, doubled in normal mode because the walk back uses the
        // same speed, plus _moveAnimationDelay. The up mode return is timed by upTime and downTime
        // instead and is not counted here.
        float delay = Mathf.Abs(homePosition.x - toPosition.x) / moveSpeed;
        if (!layout.GetBool("isUpMode"))
        {
            delay *= 2;
        }
        delay += _moveAnimationDelay;
        yield return StartCoroutine(WaitForSuperAction(delay, true));
    }

    private IEnumerator _MoveToTargetPosition(Vector3 homePosition, Vector3 toPosition)
    {
        yield return StartCoroutine(WaitForSuperAction(_fxDelay));
        if (forceQuit) yield break;

        mHero.SetAnimation(mHeroAnimation);
        // A zero horizontal distance gives a totalTime of 0, so the move loop below is skipped.
        float totalTime = Mathf.Abs(toPosition.x - homePosition.x) / moveSpeed;
        float time = 0;
        int hitTimes = 0;
        Vector3 from = homePosition;
        // The outward path runs at the raised height. The code after the loops puts y back to the
        // home value.
        from.y += endPointOffset.y;

        if (layout.GetBool("isUpMode"))
        {
            // In up mode the hero is kept from acting until the end of this coroutine, where the
            // effect is removed again.
            mHero.AddEffect<CannotAction>();
        }

        while (!forceQuit && time < totalTime)
        {
            // While any pause is active, the frame is skipped unless this is a super action and
            // the opponent is not pausing.
            if (isAnyPausing && (!isSuperAction || isOppPausing))
            {
                yield return null;
                continue;
            }
            // Time advances by match time scaled by the hero's animation speed, so a slowed hero
            // moves and hits more slowly.
            time += MatchManager.instance.deltaTime * mHero.animationTimeScale;
            mHero.matchObject.position = Vector3.Lerp(from, toPosition, time / totalTime);

            // hitTimes starts at 0, so the first moving frame hits at once. Later hits come each
            // hitInterval, at most one per frame. Example: an interval of 0.5 over 1.2 s of travel
            // hits at 0, 0.5 and 1.0.
            if (time >= hitTimes * hitInterval)
            {
                ++hitTimes;
                _ApplyEffect();
            }

            yield return null;
        }
        Log.Debug ("=====1===>> " + homePosition + ", " + mHero.matchObject.position + ", " + forceQuit);
        if (!forceQuit)
        {
            if (layout.GetBool("isUpMode"))
            {
                mHero.SetAnimation(HeroAnimation.idle);
                yield return StartCoroutine(_DoUpModeBackAnimation(homePosition));
            }
            else
            {
                yield return StartCoroutine(_DoNormalModeBackAnimation(homePosition));
                if (!forceQuit)
                {
                    mHero.SetAnimation(HeroAnimation.idle);
                }
            }
        }

        // After a forced quit the hero stays at its current x and only its height is restored.
        // Otherwise it is placed exactly at home.
        if (forceQuit)
        {
            Log.Debug ("====2====>> " + homePosition + ", " + mHero.matchObject.position + ", " + forceQuit);
            Vector3 pos = mHero.matchObject.position;
            pos.y = homePosition.y;
            mHero.matchObject.position = pos;
            Log.Debug ("====3====>> " + homePosition + ", " + mHero.matchObject.position + ", " + forceQuit);
        }
        else
        {
            mHero.matchObject.position = homePosition;
        }

        if (layout.GetBool("isUpMode"))
        {
            MatchBehavior.Destroy(mHero.GetComponent<CannotAction>());
        }
    }

    private IEnumerator _DoNormalModeBackAnimation(Vector3 homePosition)
    {
        // Walks back from the end point to home at the raised height, hitting on the same interval
        // as the outward move. The caller resets y afterwards.
        Vector3 from = mHero.matchObject.position;
        Vector3 to = homePosition;
        to.y += endPointOffset.y;

        float totalTime = Mathf.Abs(from.x - homePosition.x) / moveSpeed;
        float time = 0;
        int hitTimes = 0;
        while (!forceQuit && time < totalTime)
        {
            if (isAnyPausing && (!isSuperAction || isOppPausing))
            {
                yield return null;
                continue;
            }

            time += MatchManager.instance.deltaTime * mHero.animationTimeScale;
            mHero.matchObject.position = Vector3.Lerp(from, to, time / totalTime);

            if (time >= hitTimes * hitInterval)
            {
                ++hitTimes;
                _ApplyEffect();
            }

            yield return null;
        }
    }

    private void _ApplyEffect()
    {
        // No effects are computed during a replay.
        if (mHero.dotaProxy.isReplay) return;
        List<Hero> targets = new List<Hero>();
        for (int i = 0; i < Hero.allHeros.Count; ++i)
        {
            Hero h = Hero.allHeros[i];
            // Only the horizontal gap counts, and a hero exactly hitRadius away is left out. An
            // empty list is still pushed.
            if (Mathf.Abs(h.position.x - mHero.position.x) < hitRadius && actionTarget.IsLegalTarget(h))
            {
                targets.Add(h);
            }
        }
        MatchManager.instance.match.PushEffects(this, targets, 100, mHero.randomIndex);
    }

    private IEnumerator _DoUpModeBackAnimation(Vector3 homePosition)
    {

        // Rises by upOffset above the end point over upTime, then jumps to the same height above
        // home and drops to home over downTime. A zero upTime or downTime skips that phase.
        Vector3 from = mHero.matchObject.position;
        Vector3 toUp = from;
        Vector3 toDrop = homePosition;
        toUp.y += layout.GetInt("upOffset") * 0.01f;
        toDrop.y += layout.GetInt("upOffset") * 0.01f;

        float upTime = layout.GetInt("upTime") * 0.01f;
        float time = 0;
        while (!forceQuit && time < upTime)
        {
            if (isAnyPausing && (!isSuperAction || isOppPausing))
            {
                yield return null;
                continue;
            }

            time += MatchManager.instance.deltaTime * mHero.animationTimeScale;
            mHero.matchObject.position = Vector3.Lerp(from, toUp, time / upTime);
            yield return null;
        }

        if (forceQuit) yield break;
        mHero.matchObject.position = toDrop;

        float downTime = layout.GetInt("downTime") * 0.01f;
        time = 0;
        while (!forceQuit && time < downTime)
        {
            if (isAnyPausing && (!isSuperAction || isOppPausing))
            {
                yield return null;
                continue;
            }

            time += MatchManager.instance.deltaTime * mHero.animationTimeScale;
            mHero.matchObject.position = Vector3.Lerp(toDrop, homePosition, time / downTime);
            yield return null;
        }

    }
}
