/*
 * Tracks the heroes summoned for one skill position on an attacker and caps how many stay. Before
 * a new summon is recorded, entries that are null, dead or no longer carry Summoned are dropped,
 * and at the cap the oldest one is dismissed through SummonDie. Destroying the limiter dismisses
 * every summon still tracked.
 */
using UnityEngine;
using System.Collections.Generic;

public class SummonMaxAmount : HeroEffect
{
	public SkillPos skillPos = SkillPos.Skill0;

	public int maxCount = 1;
	List<Hero> _summonedPartner = new List<Hero>();
	
	public int count
	{
		get
		{
			return _summonedPartner.Count;
		}
	}

	protected override void _Start()
	{
		base._Start();
		bcm = true;
		bcn = true;
	}

	public void summonPartner(Hero hero)
	{
		_FilterHero();
		_CheckAmount(hero);

		_summonedPartner.Add(hero);
	}

	private void _CheckAmount(Hero hero)
	{
		// Example: with maxCount 2 and two live summons, the third call dismisses index 0 and then
		// adds the new one, leaving two.
		if (count >= maxCount)
		{
			_summonedPartner[0].SummonDie();
			_summonedPartner.RemoveAt(0);
		}
	}

	private void _FilterHero()
	{
		// Walks backwards so RemoveAt does not shift entries that are still to be checked.
		for (int i = count - 1; i >= 0; --i)
		{
			if (_summonedPartner[i] == null)
			{
				_summonedPartner.RemoveAt(i);
				continue;
			}

			if (_summonedPartner[i].state == HeroState.DIE || _summonedPartner[i].GetComponent<Summoned>() == null)
			{
				_summonedPartner.RemoveAt(i);
				continue;
			}

		}
	}

	protected override void _Destroy()
	{
		for (int i = 0; i < _summonedPartner.Count; ++i)
		{
			_summonedPartner[i].SummonDie();
		}
		_summonedPartner.Clear();
		base._Destroy();
	}



}
