using System.Collections;

// Waits a number of seconds of match time on a behaviour; the clock stands still while a super action pauses the fight,
// unless the caller says its own action is the pausing one. Yield it to wait, or give an action to run afterwards.
public class WaitForSuperAction : MatchCoroutine
{
    private WaitForSuperAction(IEnumerator routine) : base(routine) { }

    public static WaitForSuperAction Do(MatchBehavior owner, float seconds)
    {
        return Do(owner, seconds, false, null);
    }

    public static WaitForSuperAction Do(MatchBehavior owner, float seconds, bool paused)
    {
        return Do(owner, seconds, paused, null);
    }

    public static WaitForSuperAction Do(MatchBehavior owner, float seconds, System.Action action)
    {
        return Do(owner, seconds, false, action);
    }

    public static WaitForSuperAction Do(MatchBehavior owner, float seconds, bool paused, System.Action action)
    {
        WaitForSuperAction wait = new WaitForSuperAction(_Wait(seconds, paused, action));
        owner._StartCoroutine(wait);
        return wait;
    }

    private static IEnumerator _Wait(float seconds, bool paused, System.Action action)
    {
        float time = 0f;
        while (true)
        {
            yield return null;
            if (MatchManager.instance == null) { yield break; }
            if (HeroAction.isAnyPausing && !paused) { continue; }
            time += MatchManager.instance.deltaTime;
            if (time >= seconds) { break; }
        }
        if (action != null) { action(); }
    }
}
