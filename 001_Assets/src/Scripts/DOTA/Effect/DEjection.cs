/*
 * Flies the effect toward a target hero's centre at a fixed speed, timed by match time. Motion
 * switches to a new target mid-flight, so an effect can bounce between heroes. M_Ejection decides
 * whether the effect turns to face its target.
 */
using UnityEngine;

public class DEjection : DMoveEffect
{
    private M_Ejection _layout;
    protected DHero _target;
    private float _flySpeed = 10;
    /// <summary>
    /// Reads the layout component cached in Do, so it is only valid after Do.
    /// </summary>
    public bool isLook
    {
        get
        {
            return _layout.isLook;
        }
    }

    protected float _passedTime;

    public void Do(Hero target, float flySpeed = 10)
    {
        _target = DisplayManager.instance.GetHero(target);
        _flySpeed = flySpeed;
        _layout = GetComponent<M_Ejection>();
    }

    /// <summary>
    /// 一段投掷完
    /// </summary>
    public void Motion(Hero target)
    {
        _target = DisplayManager.instance.GetHero(target);
    }

    void Update()
    {
        if (_target != null)
        {
            float distance = Vector3.Distance(_target.center, transform.position);
            float needDistance = MatchManager.instance.deltaTime * _flySpeed;
            // Movement stops once the target is within one frame's travel; the effect does not
            // snap onto the target.
            if (needDistance < distance)
            {
                if (isLook)
                {
                    transform.LookAt(_target.center);
                }
                // Dividing the step by the distance makes Lerp move exactly one step. Example:
                // speed 10, delta 0.02 and distance 4 give t = 0.05, which is 0.2 units.
                transform.position = Vector3.Lerp(transform.position, _target.center, MatchManager.instance.deltaTime * _flySpeed / distance);
            }
        }
    }
}
