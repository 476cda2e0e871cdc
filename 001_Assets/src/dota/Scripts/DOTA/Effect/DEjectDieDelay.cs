/*
 * Counts match time and, at each interval (the M_EjectDieDelay value times 0.01, so 150 becomes
 * 1.5 seconds), checks the inherited hero's object for a Nirvana component, destroying this effect
 * if one is found. The timer restarts after every check, so the check repeats until the effect is
 * destroyed.
 */
using UnityEngine;

public class DEjectDieDelay : DMoveEffect
{
    private M_EjectDieDelay _dieDelay;
    private float _interval;
    private float _time;

    /// <summary>
    /// Marked new, so it hides the base Init; only calls through a DEjectDieDelay reference run
    /// this version.
    /// </summary>
    public new void Init(HeroAction heroAction)
    {
        base.Init(heroAction);
        _dieDelay = GetComponent<M_EjectDieDelay>();
        _interval = _dieDelay.interval * 0.01f;
    }
    void Update()
    {
        _time += MatchManager.instance.deltaTime;
        if (_time > _interval)
        {
            Nirvana nir = _hero.GetComponent<Nirvana>();
            if (nir != null)
            {
                Destroy(this.gameObject);
            }
            _time = 0;
        }
    }
}
