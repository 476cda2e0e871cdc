/*
 * Flies an object from a start point to its resting layout position. Awake records where the
 * object rests. Init moves it to the start, shrinks it to zero and computes a constant
 * acceleration that covers the distance in fMaxRotationTime. After the delay, each Update spins,
 * moves and grows the object, then snaps it to the end and disables the component.
 */
using UnityEngine;

/// <summary>
/// 抽奖飞入动画
/// </summary>		
public class LotteryRotation : MonoBehaviour {
	private Layout_LotteryRotation _mLayout;
	private Layout_LotteryRotation _layout
	{
		get {
			if(_mLayout == null)
			{
				_mLayout = GetComponent<Layout_LotteryRotation>();
			}
			return _mLayout;
		}
	}
	//旋转的最大时间
	[HideInInspector]
	public float fMaxRotationTime;
	//最大移动速度
	public float moveSpeed = 0;

	/// <summary>
	/// 速度的变化量
	/// </summary>
	/// <remarks>
	/// 变化量的加速度
	/// </remarks>
	private float _fAddSpeed = 0;

	private Vector3 _vec3Direction;

	private Vector3 _vec3Len;
	/// <summary>
	/// 开始旋转的时间
	/// </summary>
	private float _fRotationTime;

	private Vector3 _vec3BoxPosition;
	private Vector3 _vec3EndPosition;
	/// <summary>
	/// 自己的Transform
	/// </summary>
	private Transform _transform;
	/// <summary>
	/// 延时的时间
	/// </summary>
	/// <remarks>
	/// 每个飞起的物体延时时间不一样
	/// </remarks>
	private float _fDelayTime = 0;


	void Awake () 
	{
		fMaxRotationTime = 0.5f;
		_fRotationTime = fMaxRotationTime;
		_transform = transform;
		// Init reads the resting position again, so Init must be called while the object still
		// sits where it should land.
		_vec3EndPosition = _transform.localPosition;
	}
	/// <summary>
	/// 初始化方法
	/// </summary>
	/// <param name="pos">目标移动对象开始的位置</param>
	public void Init (Vector3 pos,float delayTime)
	{
		_vec3BoxPosition = pos;
		_vec3EndPosition = _transform.localPosition;
		_transform.localPosition = pos;
		_vec3Len = _vec3EndPosition - _vec3BoxPosition;
		// A zero distance is nudged, so the normalisation and the division by sqrMagnitude in
		// Update never see zero.
		if(_vec3Len.sqrMagnitude <= 0)
		{
			_vec3Len += Vector3.one * 0.01f;
		}
		_vec3Direction = _vec3Len.normalized;

		_fDelayTime = delayTime;
		_transform.localScale = Vector3.zero;
		// Solves d = v*t + a*t*t/2 for a. Example: distance 100, moveSpeed 0, t 0.5 gives a =
		// 2*100/0.25 = 800. If moveSpeed*t is larger than the distance, a is negative and the
		// object slows down.
		_fAddSpeed = (2.0f *(_vec3Len.magnitude - moveSpeed * fMaxRotationTime)) / (fMaxRotationTime * fMaxRotationTime);
	}

	void Update () 
	{
		if(_fDelayTime > 0)
		{
			_fDelayTime -= Time.deltaTime;
		}
		else if(_fRotationTime > 0)
		{
			// Turns 30 degrees about z every frame, so the spin rate depends on frame rate.
			_transform.Rotate(Vector3.forward * 30);
			float deltaTime = Time.deltaTime;
			// Distance covered this frame under constant acceleration, applied along the fixed
			// direction.
			_transform.localPosition += _vec3Direction * (moveSpeed * deltaTime + _fAddSpeed * deltaTime * deltaTime / 2.0f);
			_fRotationTime -= deltaTime;
			// moveSpeed is updated here, so after a run it holds the final speed, not the starting
			// one.
			moveSpeed += _fAddSpeed * deltaTime;
			float movedSqrMag = (_transform.localPosition - _vec3BoxPosition).sqrMagnitude;
			// Scale is the fraction of squared distance covered, plus 0.2, capped at 1. Halfway
			// along the path gives 0.25 + 0.2 = 0.45.
			float scale = Mathf.Min(1,movedSqrMag / _vec3Len.sqrMagnitude + 0.2f);
			_transform.localScale = new Vector3(scale,scale,scale);
			// Ends on reaching the distance or when time runs out, whichever comes first.
			if((_transform.localPosition - _vec3BoxPosition).sqrMagnitude >= _vec3Len.sqrMagnitude || _fRotationTime < 0)
			{
				_fRotationTime = 0;
				Quaternion QToZero = new Quaternion();
				QToZero.eulerAngles = Vector3.zero;
				_transform.localPosition = _vec3EndPosition;
				_transform.localScale = Vector3.one;
				// Quaternion.Slerp clamps t to 1, so this sets the rotation to identity.
				_transform.rotation = Quaternion.Slerp(_transform.rotation,QToZero,1000);
				// Disabling stops Update from running again.
				this.enabled = false;
			}
		}
	}
}
