/*
 * Serializable data row that pairs lower and upper distance percentages with a descPercent value
 * and a float text.
 */
using System;

[Serializable]
public class DistanceDamage
{
	public int lowerDistancePercentage;
	public int upperDistancePercentage;
	public int descPercent;
	public string floatText = string.Empty;
}
