/*
 * Serializable record, editable in the inspector, holding a property, two integers and effect
 * fields.
 */
using UnityEngine;

[System.Serializable]
public class HeroPropertyData
{
    public EffectPos fxPos;

    public GameObject fx;

    public string fxName;

    public HeroProperty property;

    public int baseValue;

    public int deltaByLv;
}
