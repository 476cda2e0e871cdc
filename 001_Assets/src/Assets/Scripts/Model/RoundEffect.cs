/*
 * Abstract effect that keeps each started instance in a static list until it is destroyed;
 * subclasses supply GoOn.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class RoundEffect : HeroEffect
{
	public static List<RoundEffect> allEffects = new List<RoundEffect>();

	protected override void _Start()
	{
		base._Start();
		allEffects.Add(this);
	}

	protected override void _Destroy()
	{
		allEffects.Remove(this);
		base._Destroy();
	}

	public abstract void GoOn();

}
