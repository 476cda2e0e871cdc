/*
 * Empty MonoBehaviour component whose constructor only calls the base constructor.
 */
using UnityEngine;

public class AppStoreHelper : MonoBehaviour
{
	public AppStoreHelper() : base()
	{
	}
}
