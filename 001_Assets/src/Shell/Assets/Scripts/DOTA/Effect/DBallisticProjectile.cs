/*
 * Moves a projectile along an arc from a start point to an end point over a fixed time, advanced
 * by match time. The ground track is a straight interpolation, and the height follows a half sine
 * wave that peaks at mid-flight. Depending on M_BallisticProjectile's motion type, the projectile
 * either faces along its path or spins. It returns to the pool once the flight time has passed.
 */
using UnityEngine;

/// <summary>
/// 弹道投射物特效，只会被发射给一个目标模型。
/// </summary>
public class DBallisticProjectile : DMoveEffect
{
    private M_BallisticProjectile _aBP;
    /// <summary>
    /// Read from the action's move-effect settings on every access, in hundredths of a unit.
    /// </summary>
    private int _minDistance
    {
        get { return _heroAction.aMoveEffect.GetInt("minDistance"); }
    }
    private int _rotationSpeed
    {
        get
        {
            return _heroAction.aMoveEffect.GetInt("rotationSpeed");
        }
    }
    private float _flyHeight;           //比其平飞距离高出的最大高度；其为正弦函数的最大值
    private float _flyTime;//总飞行时间
    private Vector3 _homePosition;      //发射点
    private Vector3 _toPosition;
    private float _distance;            //其到目标的平飞距离
    private float _time;                //飞行递进时间


    public void Shoot(Vector3 homePostion, Vector3 toPosition, float flyTime, float flyHeight)
    {
        _aBP = GetComponent<M_BallisticProjectile>();
        _flyTime = flyTime;
        _flyHeight = flyHeight;
        _homePosition = homePostion;
        _toPosition = toPosition;
        _distance = Vector3.Distance(_homePosition, _toPosition);
        _time = 0;
    }

    void Update()
    {
        _time += MatchManager.instance.deltaTime;
        if (_time > _flyTime)
        {
            Pool.Recycle(this.gameObject);
        }
        else
        {
            // Arc height is sin(pi * t / T) times flyHeight times the larger of the distance and
            // minDistance * 0.01. Example: distance 5, minDistance 300 and flyHeight 0.4 give a
            // peak of 2 units at mid-flight.
            Vector3 curPosition = Vector3.Lerp(_homePosition, _toPosition, _time / _flyTime) + Vector3.up * Mathf.Max(_distance, _minDistance * 0.01f) * Mathf.Lerp(0, _flyHeight, Mathf.Sin(_time * Mathf.PI / _flyTime));
            if (_aBP.motionType == M_BallisticProjectile.MotionType.MOVING)
            {
                // Faces the new point before moving there, so the projectile points along its path
                // of travel.
                transform.LookAt(curPosition);
            }
            else
            {
                // Otherwise it spins about its local forward axis at rotationSpeed degrees per
                // second.
                transform.Rotate(Vector3.forward, _rotationSpeed * MatchManager.instance.deltaTime);
            }
            transform.position = curPosition;
        }
    }
}
