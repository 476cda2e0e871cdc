/*
 * Serializable data row that pairs lower and upper health percentages with a ratio and a float
 * text.
 */
using System;

[Serializable]
public class HealthDamage
{
	public int lowerHealthPercentage;
	public int upperHealthPercentage;
	public int ratio;
	public string floatText = string.Empty;
}
