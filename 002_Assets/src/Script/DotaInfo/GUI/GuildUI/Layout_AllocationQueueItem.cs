/*
 * Widget references for one allocation queue row: a detail block with head icon, level, name and
 * damage slider, and a separate title block with a background object.
 */
using UnityEngine;

public class Layout_AllocationQueueItem : MonoBehaviour 
{
	public GameObject itemDetail;
	public UISprite headIcon;
	public UISprite headFrame;
	public UILabel txtLevelNum;
	public GameObject levelImg1, levelImg2;
	public UILabel txtPlayerName;
	public UILabel txtDamageNum;
	public UISlider sliderDamage;
	public GameObject itemTitle;
	public UILabel txtTitle;
	public GameObject backGround;
}
