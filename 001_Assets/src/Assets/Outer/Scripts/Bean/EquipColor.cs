/*
 * Serializable pairing of a color type byte with an array of color bytes.
 */
using ProtoBuf;
using System;

[Serializable]
public class EquipColor {
    public byte colorType;
    public byte[] color;
}
