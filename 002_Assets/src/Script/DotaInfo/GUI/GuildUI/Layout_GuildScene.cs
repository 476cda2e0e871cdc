/*
 * Scene component that holds one Transform reference named birthPos.
 */
using UnityEngine;

public class Layout_GuildScene : MonoBehaviour 
{
	public Transform birthPos;
}
