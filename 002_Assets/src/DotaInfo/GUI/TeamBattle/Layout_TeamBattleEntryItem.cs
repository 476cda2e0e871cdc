/*
 * Groups the widgets of one team-battle entry row as public fields: the enter button, icon and
 * frame, name and remand labels, progress, cost and reward labels, and a status object.
 */
using UnityEngine;

public class Layout_TeamBattleEntryItem : MonoBehaviour 
{
	public UIButton btnEnter;
	public UISprite imgIcon;
	public UISprite imgIconFrame;
	public UILabel txtBattleRemand;
	public UILabel txtBattleName;
	public ProgressAnimationPlayer mySlider;
	public GameObject goStatus;
	public UILabel txtEnter;
	public UISprite imgDisableBG;
	public UISprite imgProgressBG;
	public UILabel txtProgress;
	public UILabel txtActiveCost;
	public UILabel txtRewardAmount;
	
	
}
