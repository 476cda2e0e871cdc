/*
 * Draws a line from the effect to a target and strikes that target repeatedly. Do sets the
 * targets, the step interval and the number of strikes. In each step the line fades in, the
 * action's effect is applied once, and the line fades out. If the current target is no longer a
 * legal attack, the effect moves on to the next target. It recycles itself when no targets remain
 * or after times × interval.
 */
using UnityEngine;
using System.Collections.Generic;

public class RepeaterFX : MoveEffect
{
    public GameObject repeatGO;//链子
	public EffectPos fxPos;
    private LineRenderer line;
    private List<Hero> _targets;
    private int _targetIndex;
    private int _index;
    private float _passedTime;
	private float _interval = 0.2f;
	private int _times = 1;
	
    void Awake()
    {
        line = repeatGO.GetComponent<LineRenderer>();
    }
    
    public void Do(List<Hero> targets, float interval = 0.2f, int times = 1)
    {
        _targets = targets;
		_interval = interval;
		_times = times;
		_targetIndex = 0;
		// Starting at -1 lets the first step, index 0, trigger a strike.
		_index = -1;
		line.SetPosition(0, Vector3.zero);
		// Line point 1 is set relative to the line object's position and anchored at the target's
		// top, center or bottom, depending on fxPos.
		if(fxPos == EffectPos.Top)line.SetPosition(1, _targets[_targetIndex].TopFXPosition - repeatGO.transform.position);
		else if(fxPos == EffectPos.Center)line.SetPosition(1, _targets[_targetIndex].FXPosition - repeatGO.transform.position);
		else line.SetPosition(1, _targets[_targetIndex].BottomFXPosition - repeatGO.transform.position);
	}
	
    protected override void _OnUpdate()
    {
		_passedTime += Time.deltaTime;
        if (_passedTime > _times * _interval)
        {
			_targets = null;
			_index = 0;
			_passedTime = 0f;
			Pool.Recycle(gameObject);
        }
		else
		{
			int index = 0;
        	// Finds the current step. With times 3, interval 0.2 and passed 0.45, the first i with
        	// i × 0.2 > 0.45 is 3, so index is 2.
        	for(int i=1; i<=_times; i++)
        	{
            	if(i * _interval > _passedTime)
            	{
                	index = i-1;
                	break;
            	}
        	}
			Color color = Color.white;
        	float elapsedTime = _passedTime - index * _interval;
			// The second half of a step fades the line out. For example, elapsed 0.15 of 0.2 gives
			// alpha Lerp(0.1, 1, 0.5) = 0.55.
			if(elapsedTime * 2f > _interval)
			{
				color.a = Mathf.Lerp(0.1f,1.0f,(_interval-elapsedTime)*2f/_interval);
			}
			else
			{
				// Strikes happen only in the first half of a step, at most once per step index.
				if(index > _index)
				{
					if(mHeroAction.IsLegalAttack(_targets[_targetIndex]))
					{
						mHeroAction.ApplyEffect(_targets[_targetIndex]);
					}
					else
					{
						// An illegal target uses up this step without a strike, and the next step
						// aims at the following target.
						_targetIndex++;
						if(_targetIndex >= _targets.Count)
						{
							_targets = null;
							_index = 0;
							_passedTime = 0f;
							Pool.Recycle(gameObject);
							return;
						}
					}
					_index = index;
				}
				// The first half fades the line in. Alpha stays 0 until a quarter of the interval
				// has passed; for example, elapsed 0.075 of 0.2 gives Lerp(-1, 1, 0.75) = 0.5.
				color.a = Mathf.Max(0f,Mathf.Lerp(-1.0f,1.0f,elapsedTime*2f/_interval));
			}
			
            line.SetColors(color, color);
			
			if(fxPos == EffectPos.Top)line.SetPosition(1, _targets[_targetIndex].TopFXPosition - repeatGO.transform.position);
			else if(fxPos == EffectPos.Center)line.SetPosition(1, _targets[_targetIndex].FXPosition - repeatGO.transform.position);
			else line.SetPosition(1, _targets[_targetIndex].BottomFXPosition - repeatGO.transform.position);
		}
    }
}
