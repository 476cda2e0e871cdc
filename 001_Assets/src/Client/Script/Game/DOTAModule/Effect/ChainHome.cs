/*
 * Moves the effect from target to target, one step per interval, then back to its caster, and
 * finally recycles itself. _Do can make the caster unreachable and hide it, and it appends the
 * caster as the last stop. _Dispose undoes both.
 */
using UnityEngine;

public class ChainHome : ChainBase
{
    public bool hideOwner = true;
    public bool isInvincible = true;
    
    Unreachable _invincible;
    protected override void _Do()
    {
        if(isInvincible) _invincible = mHeroAction.mHero.AddEffect<Unreachable>();
        if(hideOwner)mHeroAction.mHero.gameObject.SetActive(false);
        _lastPos = transform.position;
        _nextPos = _targets[0].FXPosition;
        // Appending the caster adds a return leg, so the whole trip takes (targets + 1) ×
        // interval.
        _targets.Add(mHeroAction.mHero);
    }
	
	Vector3 _lastPos, _nextPos;
	protected int _index;
	protected float _passedTime;
	protected override void _OnUpdate()
    {
        base._OnUpdate();
        _passedTime += Time.deltaTime;
		
        // For example, two targets plus the caster at interval 0.2 make the trip end once 0.6
        // seconds have passed.
        if (_passedTime > _targets.Count * _interval)
        {
            _Home();
        }else
        {
			int index = 0;
        	// Finds the current step. With passed 0.25 and interval 0.2, i = 2 is the first i
        	// where i × 0.2 > 0.25, so index is 1.
        	for(int i=1; i<=_targets.Count; i++)
        	{
            	if(i * _interval > _passedTime)
            	{
                	index = i-1;
                	break;
            	}
        	}
        	float elapsedTime = _passedTime - index * _interval;
			transform.position = Vector3.Lerp(_lastPos, _nextPos, elapsedTime/_interval);
			
			// When a new step begins, the old destination becomes the start point, and line point
			// 1 is set to the unit direction toward the next target.
			if(index > _index)
			{
				_lastPos = _nextPos;
                _nextPos = _targets[index].FXPosition;
				transform.position = _lastPos;
			
				Vector3 dire = _nextPos - _lastPos;
                line.SetPosition(1, dire / dire.magnitude);
				_index = index;
			}
        }
    }
    /// <summary>
    /// Resets the step state so that a pooled instance starts over cleanly.
    /// </summary>
    private void _Home()
    {
        _targets = null;
		_index = 0;
		_passedTime = 0f;
        Pool.Recycle(gameObject);
    }
	
	protected override void _Dispose()
    {
        if (_invincible != null)
        {
            Destroy(_invincible);
            _invincible = null;
        }
		if(hideOwner)mHeroAction.mHero.gameObject.SetActive(true);
		
        base._Dispose();
    }
}
