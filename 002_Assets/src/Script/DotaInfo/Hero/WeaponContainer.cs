/*
 * Mounts one weapon object under a container transform, and uses its own transform when none is
 * set at Awake. Each swap destroys the previous weapon, then resets the new one to identity
 * rotation, unit scale and a 0.002 z nudge.
 */
using UnityEngine;

public class WeaponContainer : MonoBehaviour
{
	public enum WeaponType
	{
		Bow,
		Gun,
		Other,
	}
	
	public bool atRight;
	public Transform container;
	private GameObject _weapon;
	public WeaponType weaponType = WeaponType.Other;
	
	void Awake()
	{
		if (container == null)
		{
			container = transform;
		}
	}
	
	public void SwapWeapon(GameObject weapon)
	{
		if (_weapon != null)
		{
			// The old weapon is destroyed, not returned, so passing the currently mounted object
			// destroys that same object.
			Destroy(_weapon);
		}
		
		_weapon = weapon;
		
		if (_weapon != null)
		{
			_weapon.transform.parent = container;
			_weapon.transform.localPosition = (atRight ? Vector3.back : Vector3.forward) * 0.002f;
			_weapon.transform.localRotation = Quaternion.identity;
			_weapon.transform.localScale = Vector3.one;
		}
	}
}
