/*
 * Serializable row that ties a HeroType to the integers baseProbability and probabilityBylv.
 */
using System;

[Serializable]
public class TypeDamageExt
{
	public HeroType type;
	public int baseProbability;
	public int probabilityBylv;
}
