/*
 * Moves a projectile-style effect from its spawn point toward a defender. It either tracks the
 * defender's centre every frame at a fixed speed, or interpolates to a fixed point over a fixed
 * time. Steps use MatchManager's deltaTime, and the object returns to the pool on arrival or when
 * the defender dies.
 */
using UnityEngine;

public class DLiner : DMoveEffect
{
	#region Fields
	
	private M_Liner _aLiner;
	
	///	选中的英雄
	private Hero _dfser;
	
	///	选中的英雄对象
	private DHero _dfserDHero;
	
	///	飞行速度
	private float _flySpeed;
	
	///	是否跟踪
	private bool _isTrack;
	
	///	固定飞行时间
	private float _flyTime;
	
	///	起始点
	private Vector3 _homePostion;
	
	///	终点
	private Vector3 _toPosition;
	
	/// 运行时间
	private float _time;
	
	/// 是否正在销毁
	private bool _isDestroying;
	
	public bool stop;
	#endregion
	
	#region Public
	
	/// 设定飞行目标
	public void MoveTo(Hero dfser, float flySpeed, bool isTrack)
	{
		_dfser = dfser;
		_dfser.die += _DfserDie;
		_flySpeed = flySpeed;
		_isTrack = isTrack;
		_time = 0f;
		_isDestroying = false;
		_dfserDHero = DisplayManager.instance.GetHero(_dfser);
		_homePostion = transform.position;
		_toPosition = _dfserDHero.center;
		if (!_isTrack)
		{
			float distance = Vector3.Distance(_homePostion, _toPosition);
			// Non-tracking flight time is distance over speed; for example, 6 units at 12 per
			// second gives 0.5 s.
			_flyTime = distance / flySpeed;
		}
		_aLiner = GetComponent<M_Liner>();
		
		if (_aLiner.isLook)
		{
			transform.LookAt(_toPosition);
		}
	}
	
	public void MoveTo(Hero dfser, Vector3 toPosition, float time)
	{
		_dfser = dfser; 
		_dfser.die += _DfserDie;
		_isTrack = false;
		_time = 0f;
		_isDestroying = false;
		// Clamped to at least 0.1 s so that a zero time cannot divide by zero in Update.
		_flyTime = Mathf.Max(0.1f, time);
		_homePostion = transform.position;
		_toPosition = toPosition;
		_aLiner = GetComponent<M_Liner>();
	}
	#endregion
	
	#region MonoBehaviour callback method
	
	/// 位移计算
	private void Update()
	{
		if (!stop)
		{
			if (_isTrack && !_isDestroying && _dfserDHero != null)
			{
				_toPosition = _dfserDHero.center;
				
				if (_aLiner.isLook)
				{
					transform.LookAt(_toPosition);
				}
				
				float distance = Vector3.Distance(transform.position, _toPosition);
				float moveTime = distance / _flySpeed;
				// Each frame covers deltaTime/moveTime of the remaining distance, which reaches a
				// stationary target in moveTime. When a single step would arrive, the object is
				// recycled instead.
				if (moveTime > MatchManager.instance.deltaTime)
				{
					transform.position = Vector3.Lerp(transform.position,
						_dfserDHero.center,
						MatchManager.instance.deltaTime / moveTime);
				}
				else
				{
					Pool.Recycle(this.gameObject);
				}
			}
			else
			{
				_time += MatchManager.instance.deltaTime;
				if (_time < _flyTime)
				{
					transform.position = Vector3.Lerp(_homePostion, _toPosition, _time / _flyTime);
				}
				else
				{
					Pool.Recycle(this.gameObject);
				}
			}
		}
	}
	#endregion
	
	public void StopMove()
	{
		stop = true;
	}
	private void _DfserDie()
	{
		_isDestroying = true;
		Pool.Recycle(this.gameObject);
	}
	protected override void _Destroy ()
	{
		if (_dfser != null)
		{
			_dfser.die -= _DfserDie;
		}
	}
}
