/*
 * Tuning component for floating text. It nests four serializable settings groups, Popup, Lineup,
 * FadeOut and CritScale, and each group has its own duration, hide time and offset. A list of
 * FloatTextData style entries sits beside them. The class declares no methods, so it only stores
 * values for the code that reads it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GUI_FLOATTEXT : MonoBehaviour
{
	/// <summary>
	/// Pop-in settings: pop time and scale, a normal phase with its own time and speed, then hide
	/// time and speed.
	/// </summary>
	[Serializable]
	public class Popup
	{
		public float scalSpeed = 1f;
		public float hideSpeed = 1f;
		public float duration = 1f;
		public float popTime = 0.1f;
		public float hideTime = 0.3f;
		public float popScale = 5f;
		public Vector3 offset = Vector3.up;
		public float normalTime = 0.1f;
		public float normalSpeed = 2f;
	}
	
	[Serializable]
	public class Lineup
	{
		public float speed = 2f;
		public float duration = 1f;
		public float waitTime = 0.3f;
		public float hideTime = 0.3f;
		public Vector3 offset = Vector3.up;
	}
	
	[Serializable]
	public class FadeOut
	{
		public float duration = 1f;
		public float hideTime = 0.3f;
		public Vector3 offset = Vector3.up;
	}
	
	/// <summary>
	/// Has the same fields as Popup, but larger defaults: scalSpeed is 18 instead of 1, hideSpeed
	/// is 2 instead of 1 and popScale is 10 instead of 5.
	/// </summary>
	[Serializable]
	public class CritScale
	{
		public float scalSpeed = 18f;
		public float hideSpeed = 2f;
		public float duration = 1f;
		public float popTime = 0.1f;
		public float hideTime = 0.3f;
		public float popScale = 10f;
		public float normalTime = 0.1f;
		public float normalSpeed = 2f;
		public Vector3 offset = Vector3.up;
	}
	
	public Popup popup;
	public Lineup lineup;
	public FadeOut fadeout;
	public CritScale critScale;
	/// <summary>
	/// Each entry carries its own type field, and the list has no keyed lookup, so order and
	/// duplicates stay as serialized.
	/// </summary>
	public List<FloatTextData> data;
}

/// <summary>
/// Serializable style for one FloatTextType: a gradient flag, a scale that defaults to one, and two
/// colors that both default to white.
/// </summary>
[Serializable]
public class FloatTextData
{
	public FloatTextType type;
	public bool useGradient;
	public Vector3 scale = Vector3.one;
	public Color color = Color.white;
	public Color color2 = Color.white;
}
