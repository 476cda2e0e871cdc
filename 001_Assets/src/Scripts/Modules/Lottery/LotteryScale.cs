/*
 * Pulses an object's scale iScaleTimes times between a start scale and an end scale, then sets a
 * final scale. The timings and scales come from Layout_LotteryScale on the same object. The pulse
 * starts from Start when bScaleOnStart is set, or from Init.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 抽奖物体放大
/// </summary>		
public class LotteryScale : MonoBehaviour 
{
	private Layout_LotteryScale _mLayout;
	private Layout_LotteryScale _layout
	{
		get 
		{
			if(_mLayout == null)
			{
				_mLayout = GetComponent<Layout_LotteryScale>();
			}	
			return _mLayout;
		}
	}
	#region get field
	/// <summary>
	/// 每次放大缩小的时间
	/// </summary>
	public float fTime 
	{
		get 
		{
			return _layout.fTime;
		}
	}
	/// <summary>
	///  是否开始后自动缩放
	/// </summary>
	public bool bScaleOnStart 
	{
		get 
		{
			return _layout.bScaleOnStart;
		}
	}
	/// <summary>
	/// 起始缩放比例
	/// </summary>
	public Vector3 vec3StartScale
	{
		get 
		{
			return _layout.vec3StartScale;
		}
	}
	/// <summary>
	/// 放大后的最大比例
	/// </summary>
	public Vector3 vec3EndScale
	{
		get 
		{
			return _layout.vec3EndScale;
		}
	}
	/// <summary>
	/// 动画结束后最终的大小
	/// </summary>
	public Vector3 vec3FinalLocalScale
	{
		get {
			return _layout.vec3FinalLocalScale;
		}
	}
	#endregion
	//缩放的次数
	/// <summary>
	/// 总共播放动画的次数
	/// </summary>
	public int iScaleTimes = 0;
	/// <summary>
	/// 延迟播放动画的时间
	/// </summary>
	public float fDelayTime =0;
	private Transform _mTransform;

	void Start()
	{
		_mTransform = gameObject.transform;
		if(bScaleOnStart)
			StartCoroutine("_StartScale");
	}
	/// <summary>
	/// 供外界调用的开始放大缩小
	/// </summary>
	/// <param name="scaleTimes">Scale times.</param>
	public void Init(int scaleTimes,float delayTime = 0)
	{
		iScaleTimes = scaleTimes;
		fDelayTime = delayTime;
		// Started by name, so it can also be stopped by name.
		StartCoroutine("_StartScale");
	}

	IEnumerator _StartScale()
	{
		yield return new WaitForSeconds(fDelayTime);
		// Each pulse spends half of fTime growing and half shrinking. Example: fTime 0.4 gives 0.2
		// up and 0.2 down.
		float halfTime = fTime / 2.0f;
		while(iScaleTimes > 0)
		{
			float tempTime = 0;
			while(true)
			{
				if(tempTime < halfTime)
				{
					_mTransform.localScale = vec3StartScale + (vec3EndScale - vec3StartScale) * (tempTime / halfTime);
					tempTime += Time.deltaTime;
					if(tempTime >= halfTime)
					{
						// Snaps to the end scale exactly at the top of the pulse.
						_mTransform.localScale = vec3EndScale;
					}
				}
				else
				{
					// tempTime / halfTime - 1 goes from 0 to 1 over the second half. With tempTime
					// 0.3 and halfTime 0.2 it is 0.5, so the scale is halfway back.
					_mTransform.localScale = vec3EndScale - (vec3EndScale - vec3StartScale) * (tempTime / halfTime - 1);
					tempTime += Time.deltaTime;
				}
				if(tempTime > fTime)
				{
					break;
				}
				yield return null;
			}
			// With iScaleTimes at 0 or below, no pulse plays and only the final scale is set after
			// the delay.
			iScaleTimes --;
		}
		_mTransform.localScale = vec3FinalLocalScale;
	}
}
