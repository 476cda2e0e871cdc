/*
 * Declares an iOS helper that inherits all behaviour from IOSSDKParent.
 */
using UnityEngine;

public class Dorvevia_Dorvevia_IOSSDKHelper : IOSSDKParent {
	
	
}
