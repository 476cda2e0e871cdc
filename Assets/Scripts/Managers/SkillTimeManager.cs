using Basic.Managers;
using UnityEngine;

// Skill points: one point comes back every RECOVER_SECONDS up to MAX_POINT; buys counted per day.
public class SkillTimeManager : IManager
{
    public const int MAX_POINT = 10;
    public const int RECOVER_SECONDS = 300;

    public class SkillPoint
    {
        public int point;
    }

    private static SkillTimeManager _instance = new SkillTimeManager();
    public static SkillTimeManager instance { get { return _instance; } }

    public SkillPoint skill = new SkillPoint();
    public int BuyTimes;
    // the points shown: the server's count (skill.point, which levelling and buying set), with the points recovered since
    public int skillPoint
    {
        get { _Recover(); return skill.point; }
    }
    private float _lastRecover;
    private bool _full;

    private SkillTimeManager() { }

    public void Init()
    {
        skill.point = MAX_POINT;
        _lastRecover = Time.realtimeSinceStartup;
    }

    public void Clear()
    {
        skill = new SkillPoint();
        BuyTimes = 0;
    }

    // seconds until the next point
    public int GetTime()
    {
        _Recover();
        if (skill.point >= MAX_POINT) return 0;
        // Counts from the last whole recovery period. With 120 s gone since then, it returns 180.
        return Mathf.Max(0, RECOVER_SECONDS - (int)(Time.realtimeSinceStartup - _lastRecover));
    }

    private void _Recover()
    {
        float now = Time.realtimeSinceStartup;
        // While full, or on the first call after leaving full, the clock is moved to now. Recovery
        // after spending therefore starts from that call, not from an old timestamp.
        if (skill.point >= MAX_POINT || _full) { _lastRecover = now; _full = skill.point >= MAX_POINT; return; }
        int n = (int)((now - _lastRecover) / RECOVER_SECONDS);
        if (n <= 0) return;
        skill.point = Mathf.Min(MAX_POINT, skill.point + n);
        // Only whole periods are consumed. With 700 s elapsed, the player gains 2 points and 100 s
        // carries toward the next one.
        _lastRecover += n * RECOVER_SECONDS;
        _full = skill.point >= MAX_POINT;
    }
}
