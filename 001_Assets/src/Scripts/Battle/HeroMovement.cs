/*
 * Declares an empty hero component with no fields or behaviour.
 */
using UnityEngine;

public class HeroMovement : MonoBehaviour
{
	
}
