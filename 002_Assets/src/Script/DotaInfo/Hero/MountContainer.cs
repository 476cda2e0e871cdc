/*
 * Parks one hero GameObject under this transform and later puts it back. SwapHero first returns
 * any mounted hero to the parent and scale saved when it was mounted. It then saves the new hero's
 * parent and scale and reparents it here. Passing null only unmounts.
 */
using UnityEngine;

public class MountContainer : MonoBehaviour
{
	public bool atRight;
	
	private Transform _homeParent;
	private GameObject _hero;
	private Vector3 _homeScale = Vector3.zero;
	
	public void SwapHero(GameObject hero, bool resetScale)
	{
		if (_hero != null)
		{
			_hero.transform.parent = _homeParent;
			// Sets the hero 0.001 along local back when atRight and along forward otherwise; the
			// mount step uses the same nudge.
			_hero.transform.localPosition = (atRight ? Vector3.back : Vector3.forward) * 0.001f;
			_hero.transform.localRotation = Quaternion.identity;
			_hero.transform.localScale = _homeScale;
			_homeParent = null;
		}
		
		_hero = hero;
		
		if (hero != null)
		{
			// Saved before reparenting, because once hero.transform.parent changes the old parent
			// can no longer be read back.
			_homeParent = hero.transform.parent;
			_homeScale = hero.transform.localScale;
			hero.transform.parent = transform;
			hero.transform.localPosition = (atRight ? Vector3.back : Vector3.forward) * 0.001f;
			hero.transform.localRotation = Quaternion.identity;
			// With resetScale false the hero keeps its own localScale values under the new parent.
			if (resetScale)
			{
				hero.transform.localScale = Vector3.one;
			}
		}
	}
}
