/*
 * Exposes the battle scene's background, mask, QTE transform, side anchors and both teams'
 * position lists by reading them through a Layout_DotaScene component that is looked up once and
 * cached. It also shakes the scene: Shake checks its arguments and starts a coroutine that moves
 * the first MeshFilter under bgContainer between its starting position and a copy raised by the
 * shake amount, one step per frame, then puts it back where it began.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DotaScene : MonoBehaviour
{
	Layout_DotaScene _mLayout;
	Layout_DotaScene _layout { get{ if(_mLayout == null){ _mLayout = GetComponent<Layout_DotaScene>(); } return _mLayout; } }
	public GameObject bg { get{ return _layout.bg; } set{  _layout.bg = value; } }
	public Transform bgContainer { get{ return _layout.bgContainer; } }
	public tk2dSprite mask { get{ return _layout.mask; } }
	public Transform qteTransform { get{ return _layout.qteTransform; } }
	public Transform anchorL { get{ return _layout.anchorL; } }
	public Transform anchorR { get{ return _layout.anchorR; } }
	public List<Transform> myPositions { get{ return _layout.myPositions; } }
	public List<Transform> oppPositions { get{ return _layout.oppPositions; } }

	public void Shake(float shake, float duration, float interval)
	{
		// Any value of zero or less makes the call do nothing; with an interval of zero the loop's
		// time would never grow and the coroutine would never end.
		if(shake <= 0 || duration <= 0 || interval <= 0) return;
		StartCoroutine(_Shake(shake, duration, interval));
	}

	IEnumerator _Shake(float shake, float duration, float interval)
	{
		float time = 0;
		bool up = true;
		MeshFilter background = bgContainer.GetComponentInChildren<MeshFilter>();
		Vector3 v = background.transform.position;
		while(time < duration)
		{
			if(up)
			{
				Vector3 c = v;
				c.y += shake;
				background.transform.position = c;
				up = false;
			}
			else
			{
				background.transform.position = v;
				up = true;
			}
			// Time grows by the interval once per frame, not by real time, so the step count is
			// duration divided by interval, rounded up. For example, duration 1 and interval 0.25
			// give four frames (up, down, up, down), then a final restore.
			time += interval;
			yield return null;
		}
		// The object goes back to the saved position even when the last step left it raised.
		background.transform.position = v;
	}
}
