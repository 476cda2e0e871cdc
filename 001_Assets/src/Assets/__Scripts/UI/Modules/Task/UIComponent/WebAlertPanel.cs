/*
 * Floats a pooled alert upward and then recycles it. SetAlertInfo stores the handlers, resets the
 * timer and lays out item/count pairs. Update then moves the panel up each frame until uptime has
 * passed.
 */
using UnityEngine;
using System.Collections.Generic;

public class WebAlertPanel : Panel
{
	public float speed = 200f;
	public float uptime = 1;
	private Layout_WebAlertPanel _mLayout;
	private System.Action _okHandler;
	private System.Action _cancelHandler;
	private System.Action _maskHandler;

	public PhalanxTeam content { get { return _layout.content; } }
	public Vector3 contentMiddlePosition { get { return _layout.contentMiddlePosition; } }
	public GameObject goUpper { get { return _layout.goUpper; } }
	public GameObject goMiddle { get { return _layout.goMiddle; } }
	public GameObject goLower { get { return _layout.goLower; } }
	private Layout_WebAlertPanel _layout
	{
		get
		{
			if(_mLayout == null)
			{
				_mLayout = GetComponent<Layout_WebAlertPanel>();
			}
			return _mLayout;
		}
	}

	void Update()
	{
		// Works as an if: it moves the panel at most once per frame, then returns. Example: speed
		// 200 and uptime 1 move it about 200 units before recycling.
		while(_time <= uptime)
		{
			_time += Time.deltaTime;
			transform.localPosition += speed*Vector3.up * Time.deltaTime;
			return;
		}
		Pool.Recycle(gameObject);
	}
	
	private Vector3 _defaultContentMiddlePosition;
	private float _time = 0;
	public void SetAlertInfo(string alertMessage, List<KeyValuePair<int, int>> itemList,
		System.Action okHandler = null, System.Action cancelHandler = null, System.Action maskHandler = null)
	{
		_okHandler = okHandler;
		_cancelHandler = cancelHandler;
		_maskHandler = maskHandler;
		// Resetting the timer lets a pooled instance animate again.
		_time = 0;
		
		_ArrangeItems(itemList);
	}
	
	private void _ArrangeItems(List<KeyValuePair<int, int>> itemList)
	{
		content.Reset(itemList.Count, 2, itemList.Count);
		content.ResetPosition();
		for(int i = 0; i < content.items.Count; i++)
		{
			Pool.GetComponent<ItemAndNum>(content.items[i]).UpdateContent(itemList[i]);
		}
		
		// A single item goes at the middle position; two or more are shifted left by half the
		// horizontal spacing.
		if(itemList.Count == 1)
		{//A confuseing group arangement rule.
			content.transform.localPosition = contentMiddlePosition;
		}
		else
		{
			_defaultContentMiddlePosition = contentMiddlePosition;
			_defaultContentMiddlePosition.x -= content.spacing.x / 2;
			content.transform.localPosition = _defaultContentMiddlePosition;
		}
		float panelHeightBias = Mathf.Max(0, (Mathf.Ceil(itemList.Count / 2f) - 1) * content.spacing.y);
	}
	
	protected override void _Dispose()
	{
		base._Dispose();
	}
}
