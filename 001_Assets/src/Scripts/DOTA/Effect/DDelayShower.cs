/*
 * Hides a set of child objects, then shows each one again once its own delay, in seconds since the
 * effect started, has passed. _startCount tracks how many have been shown, and the per-frame scan
 * stops once it equals the number of delayers.
 */
using UnityEngine;

/// <summary>
/// 隐藏所有延时，并在下特定的时间后显现这些延时的表现
/// </summary>
public class DDelayShower : DMoveEffect
{
    private M_DelayShower _aDelayShower;
    private M_DelayShower.Delayer[] _delayers;

    private int _startCount;
    private float _time;

    public void Do()
    {
        _aDelayShower = GetComponent<M_DelayShower>();
        _delayers = _aDelayShower.delayers;
        for (int n = 0; n < _delayers.Length; n++)
        {
            // Do must run before Update, since Update reads _delayers.
            _delayers[n].go.SetActive(false);
        }
    }

    void Update()
    {
        _time += Time.deltaTime;
        if (_startCount < _delayers.Length)
        {
            for (int n = 0; n < _delayers.Length; n++)
            {
                if (_time > _delayers[n].delay)
                {
                    // The activeSelf check stops an object that is already shown from being
                    // counted twice.
                    if (!_delayers[n].go.activeSelf)
                    {
                        _delayers[n].go.SetActive(true);
                        _startCount++;
                    }
                }
            }
        }
    }
}
