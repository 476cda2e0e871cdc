/*
 * Health bar component with a high-speed and a slow-speed slider, three timing floats (0.5, 2 and
 * 2 by default), and bar colors that default to blue, red and yellow.
 */
using UnityEngine;

public class GUI_HEALTHBAR : MonoBehaviour
{
	public UISlider highSpeedBar;
	public UISlider slowSpeedBar;
	public float highSpeedTime = 0.5f;
	public float slowSpeedTime = 2f;
	public float showTime = 2f;
	public Color myHeroBarColor = Color.blue;
	public Color oppHeroBarColor = Color.red;
	public Color ArmorColor = Color.yellow;
}
