/*
 * Serializable settings for one kind of floating text: its type, whether it uses a gradient, the
 * fade style, the scale and two colors.
 */
using UnityEngine;

[System.Serializable]
public class FloatTextData
{
    public FloatTextType type;
    public bool useGradient;
    public FloatTextFX.FadeType fadeType;
    public Vector3 scale = Vector3.one;
    public Color color = Color.white;
    public Color color2 = Color.white;
}
