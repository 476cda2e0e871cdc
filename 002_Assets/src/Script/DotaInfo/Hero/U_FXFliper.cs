using UnityEngine;

public class U_FXFliper : MonoBehaviour
{
	public enum FlipType
	{
		flipX,
		rotateY,
		rotateZ,
		attackerRotateY,
	}
	
	public Transform flipper;
	public bool isFacingRight;
	public FlipType type;
}
