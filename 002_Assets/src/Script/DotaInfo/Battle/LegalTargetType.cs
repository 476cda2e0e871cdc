/*
 * Serializable target filter made of a side, lists of hero types, states and IDs, an exclude array
 * and a selfLegal flag.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class LegalTargetType
{
	public enum Side
	{
		Team,
		Opp,
		All,
		/// <summary>
		/// FRIEND, ENEMY and BOTH are aliases with the same values as Team, Opp and All, so either
		/// name compares equal.
		/// </summary>
		FRIEND = Team, ENEMY = Opp, BOTH = All,
	}
	
	/// <summary>
	/// By default the side is Opp, the type list holds three types and the state list holds four
	/// states.
	/// </summary>
	public Side side = Side.Opp;
	public List<HeroType> heroTypes = new List<HeroType> { HeroType.Intelligence, HeroType.Strength, HeroType.Agility };
	public List<HeroState> heroStates = new List<HeroState> { HeroState.Idle, HeroState.InAction, HeroState.Ready, HeroState.Disabled };
	public List<int> heroIDs = new List<int>();
	public int[] excludeIDs;
	public bool selfLegal;
}
