/*
 * Statistics row with a hurt slider and a hurt label.
 */
using UnityEngine;

public class Layout_HeroStatisticsItem : MonoBehaviour 
{
	public UISlider barHurt;
	public UILabel txtHurt;
}
