/*
 * Settings for flipping an effect: a flipper transform, a facing flag and a FlipType whose aliases
 * share the values of flipX, rotateZ and attackerRotateY.
 */
using UnityEngine;

public class U_FXFliper : MonoBehaviour
{
	public enum FlipType
	{
		flipX,
		rotateY,
		rotateZ,
		attackerRotateY,
		HorizontalScale = flipX, VerticalRotate = rotateZ, Flip_Depend_On_FacingRight_And_Target_From_Owner = attackerRotateY,
	}
	
	public Transform flipper;
	public bool isFacingRight;
	public FlipType type;
}
