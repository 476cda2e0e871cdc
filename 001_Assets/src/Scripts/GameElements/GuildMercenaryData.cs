/*
 * Wraps a guild mercenary record from the server as HeroData. The constructor copies the record's
 * star, level, grade, owner and skin into a fresh HeroDynamicData. It keeps the raw record and a
 * settable flag passed in by the caller.
 */
using NetProtocol;
using UnityEngine;
using PureMVC.Interfaces;
using Basic.Managers;

public class GuildMercenaryData : HeroData
{
	private GuildMercenaryDown _mercenaryData;
	private bool _canBeExployed;

	public GuildMercenaryData(GuildMercenaryDown mercenary, bool canBeExployed)
		:base(mercenary.heroId)
	{
		_mercenaryData = mercenary;
		// A new HeroDynamicData is created here, so the five copied fields come from the mercenary
		// record alone.
		dynamicData = new HeroDynamicData();
		dynamicData. star = mercenary.heroStarLv;
		dynamicData.level = mercenary.heroLv;
		dynamicData.grade = mercenary.heroGrade;
		dynamicData. ownerID = mercenary.playerId;
		dynamicData.UseSkin = mercenary.skinName;

		_canBeExployed = canBeExployed;
	}

	public bool canBeExployed
	{
		get{ return _canBeExployed; }
		set{ _canBeExployed = value; }
	}

	public GuildMercenaryDown mercenaryData
	{
		get{ return _mercenaryData; }
	}
}
