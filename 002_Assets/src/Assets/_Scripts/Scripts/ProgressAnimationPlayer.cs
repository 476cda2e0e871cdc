/*
 * Animates a 0 to 1 progress value on a UISlider or a sprite fill, echoing it to an optional
 * percentage label and OnValueChanged. AddAndPlay queues targets in _tasks for a coroutine that
 * steps through them, raising LevelUpEvent whenever a full bar wraps to 0. SetValue instead eases
 * toward the single shared _targetValue, so a later call retargets an animation still running.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;


public class ProgressAnimationPlayer : MonoBehaviour
{
	public enum SliderType
	{
		SLIDER,
		SPRITE
	};
	
	public const float MAX_RATE = 1;
	public const float MIN_RATE = 0;
	
	public bool isSmooth; //是否需要平滑动画
	public float step;//步骤步长
	public float interval;//间隔时长
	
	public UISlider slider;
	public UISprite spriteForeGround;
	public SliderType sliderType = ProgressAnimationPlayer.SliderType.SLIDER;
	public UILabel txtValue;
	/// <summary>
	/// True shows 0.4567 as 45.67%; false truncates it to 45%.
	/// </summary>
	public bool processFormat00 = true;
	
	//以下用来平滑的变量
	private bool _isPlaying = false;//动画是否正在播放
	/// <summary>
	/// SetValueAnimation uses this both as the frame count that splits the distance and as the
	/// timeout in seconds.
	/// </summary>
	private float _stopTime = 15;
	private float _lastRate = 0;
	private List<float> _tasks = new List<float>();//动画队列，里面放的是进度
	private float _targetValue = 0;
	
	public delegate void LevelUpHandler();
	public event LevelUpHandler LevelUpEvent;//等级提升事件
	
	public delegate void ValueChangedHandler(float value);
	public event ValueChangedHandler OnValueChanged;
	
	// Use this for initialization
	void Start ()
	{
	}
	
	/// <summary>
	/// OnDisable clears the flag because deactivation halts the coroutine; this resumes any tasks
	/// still queued.
	/// </summary>
	void OnEnable()
	{
		if(!_isPlaying)
		{
			_Play();
		}
	}
	
	void OnDisable()
	{
		_isPlaying = false;
	}
	
	public void AddAndPlay(float targetValue, bool ifPlay = true)
	{
		if(ifPlay)
		{
			_Add(targetValue);
			if(!_isPlaying)
			{
				_Play();
			}
		}
		else
		{
			_SetValue(targetValue);
			_lastRate = targetValue;
		}
	}
	
	/// <summary>
	/// Negative targets are ignored. From _lastRate 0.6, target 1.3 queues 1 then 0.3, and target
	/// 0.4 queues 1 then 0.4, since a target at or below the last one must fill and wrap first.
	/// </summary>
	private void _Add(float targetValue)
	{
		if(targetValue >= ProgressAnimationPlayer.MIN_RATE)
		{
			if(targetValue > ProgressAnimationPlayer.MAX_RATE)
			{
				_tasks.Add(ProgressAnimationPlayer.MAX_RATE);
				_lastRate = ProgressAnimationPlayer.MAX_RATE;
				_Add(targetValue - ProgressAnimationPlayer.MAX_RATE);
			}
			else 
			{
				if(targetValue <= _lastRate && !_lastRate.Equals(ProgressAnimationPlayer.MAX_RATE))
				{
					_tasks.Add(ProgressAnimationPlayer.MAX_RATE);
					_lastRate = ProgressAnimationPlayer.MAX_RATE;
				}
				
				_tasks.Add(targetValue);
				_lastRate = targetValue;
			}
		}
	}

	private void _SetValue(float value)
	{
		if(sliderType == ProgressAnimationPlayer.SliderType.SLIDER)
		{
			slider.value = value;
		}
		else
		{
			spriteForeGround.fillAmount = value;
		}
		
		// With both widgets assigned, the sprite is hidden while the slider reads 0.
		if( slider != null && spriteForeGround != null)
			spriteForeGround.alpha = slider.value == 0 ? 0 : 1;
		
		if(OnValueChanged != null)
			OnValueChanged(value);
		if( txtValue != null )
		{
			if( processFormat00 )
			{
				txtValue.text = (value*100).ToString("#0.00") + "%";
			}
			else
			{
				txtValue.text = ((int)(value*100)) + "%";
			}
		}
	}
	
	public float _GetValue()
	{
		if(sliderType == ProgressAnimationPlayer.SliderType.SLIDER)
		{
			return slider.value;
		}
		else
		{
			return spriteForeGround.fillAmount;
		}
	}
	
	private void _Play()
	{	
		if(_tasks.Count > 0)
		{
			StartCoroutine("___PlayAnimation");
		}
	}
	
	private IEnumerator ___PlayAnimation()
	{
		_isPlaying = true;
		
		while(_tasks.Count > 0)
		{
			float targetValue = _tasks[0];
			
			// A full bar is reset to 0 and counted as a level-up before it fills toward the next
			// target.
			if(_GetValue() >= ProgressAnimationPlayer.MAX_RATE)
			{
				_SetValue(0);
				
				if(LevelUpEvent != null)
					LevelUpEvent();
			}
			
			while(_GetValue() < targetValue)
			{
				yield return new WaitForSeconds(interval);
				_SetValue(Math.Min(_GetValue() + step, targetValue));
			}
			// Removed only once reached, so an interrupted task resumes from the head of the
			// queue.
			_tasks.RemoveAt(0);
		}
		
		_isPlaying = false;
	}

	public void SetValue(float targetValue, float tempValue = 0)
	{
		// Coroutines cannot start on an inactive object, so calls made while inactive are ignored.
		if( this.gameObject.activeInHierarchy )
		{
			this._targetValue = targetValue;
			StartCoroutine( SetValueAnimation(tempValue) );
		}
		else
		{
			return;
		}
	}
	
	/// <summary>
	/// 设置经验进度值，如果是0则直接跳到值，如果比目标值低则增加到目标值，如果比目标值高或者tempValue大于0则从最大值塞一个值再一点点的增加到目标值
	/// </summary>
	/// <returns>The value animation.</returns>
	/// <param name="tempValue">塞满或每次重新经过经验条的次数</param>
	private IEnumerator SetValueAnimation(float tempValue)
	{
		if( !isSmooth )
		{
			_SetValue(_targetValue);
			yield return null;
		}
		else
		{
			// A positive tempValue fills the bar to full that many whole times, five frames each,
			// then resets it to 0; a negative one just sets it full; both then ease to the target.
			if( tempValue != 0 )
			{
				// 如果目标值大于0则从最大值塞值进度条
				if( tempValue > 0 )
				{
					int times = (int)Mathf.Abs(tempValue);
					for( int t = 0; t < times; ++ t )
					{
						int v = 1;
						float delVal = (v - _GetValue())/5f;
						for(int i = 0; i < 5; ++ i )
						{
							yield return null;
							_SetValue( _GetValue() + delVal );
						}
					}
					_SetValue(0);
				}
				else
				{
					_SetValue(1);
				}
			}
			// 根据"_GetValue()"和"_targetValue"判断是增加还是下降
			float vstep = (_targetValue - _GetValue())/_stopTime;
			// vstep splits the distance into _stopTime frames, e.g. 0.2 to 0.8 moves 0.04 per
			// frame; finshTime caps the animation at _stopTime real seconds.
			float finshTime = Time.realtimeSinceStartup + _stopTime;
			while( _GetValue() != _targetValue )
			{
				yield return null;
				if( vstep > 0 )
				{
					_SetValue( Mathf.Min( _GetValue() + vstep, _targetValue)  );
				}
				else
				{
					_SetValue( Mathf.Max( _GetValue() + vstep, _targetValue)  );
				}

				// 如果持续时间太长则退出
				if( Time.realtimeSinceStartup > finshTime )
				{
					_SetValue(_targetValue);
					break;
				}
			}
		}
	}
}
