/*
 * ScriptableObject asset mapping each colorType byte to a byte array named color.
 */
using UnityEngine;

public class ColorTpl : ScriptableObject
{
    public EquipColor[] tpls;

}

[System.Serializable]
public class EquipColor
{
    public byte colorType;
    public byte[] color;
}
