/*
 * Pulses its GameObject's x and y scale between 1 and maxScale from Layout_NoticeScale, leaving z
 * unchanged.
 */
using UnityEngine;

public class NoticeScale : MonoBehaviour
{
	#region Fields
	
	private Layout_NoticeScale _mLayout;
	private Vector3 _noticeVector;
	private bool isAdd;
	
	#endregion
	
	#region Property

	private Layout_NoticeScale _layout
	{
		get
		{
			if (_mLayout == null)
			{
				_mLayout = GetComponent<Layout_NoticeScale>();
			}
			
			return _mLayout;
		}
	}
	
	public int speed
	{
		get
		{
			return _layout.speed;
		}
	}
	
	public float maxScale
	{
		get
		{
			return _layout.maxScale;
		}
	}
	
	#endregion
	
	#region MonoBehaviour

	void OnEnable()
	{
		_noticeVector = Vector3.zero;
	}

	void Update()
	{
		_noticeVector = transform.localScale;
		// Direction flips at the bounds; each frame x and y change by 0.01 times speed, so speed 2
		// takes 25 frames to go from 1 to a maxScale of 1.5.
		if (_noticeVector.x >= maxScale)
		{
			isAdd = false;
		}
		else if (_noticeVector.x <= 1)
		{
			isAdd = true;
		}
		
		if (isAdd)
		{
			_noticeVector += 0.01f * speed * Vector3.up + 0.01f * speed * Vector3.right;
		}
		else
		{
			_noticeVector -= 0.01f * speed * Vector3.up + 0.01f * speed * Vector3.right;
		}
		
		transform.localScale = _noticeVector;
	}
	
	#endregion
}
