/*
 * Makes the object drift around a point lifted radius above its starting local position, easing
 * toward a new random point in that sphere every random period, and restores the start position
 * when removed.
 */
using UnityEngine;
using System;

public class Floating : MonoBehaviour 
{
	public float radius = 0.3f;
	public Vector2 periodRange = new Vector2(0.2f, 0.4f);
	
	float period;
	float time;
	Vector3 velocity = Vector3.zero;
	Vector3 _oldLocalPos = Vector3.zero;
	
	Vector3 anchorPos;
	Vector3 targetPos;

	// Use this for initialization
	void Start () 
	{
		_oldLocalPos = transform.localPosition;
		var comps = GetComponents<Floating>();
		// Only the first Floating on the object runs; later copies remove themselves, so two never
		// fight over the position.
		if(Array.IndexOf(comps, this) > 0)
		{
			Destroy(this);
		}
		else
		{
			anchorPos = transform.localPosition + Vector3.up * radius;
			Reset();
		}
	}
	
	void Reset()
	{
		time = 0;
		period = UnityEngine.Random.Range(periodRange.x, periodRange.y);
		targetPos = anchorPos + UnityEngine.Random.insideUnitSphere * radius;
	}
	
	// Update is called once per frame
	void Update () 
	{
		time += Time.deltaTime;
		
		transform.localPosition = Vector3.SmoothDamp(transform.localPosition, targetPos, ref velocity, period);
		
		if(time > period)
		{
			Reset();
		}
	}
	
	void OnDestroy()
	{
		transform.localPosition = _oldLocalPos;
	}
}
