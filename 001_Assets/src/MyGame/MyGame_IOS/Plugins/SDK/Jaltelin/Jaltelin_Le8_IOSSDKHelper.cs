/*
 * Declares an iOS helper that inherits all behaviour from IOSSDKParent.
 */
using UnityEngine;

public class Jaltelin_Le8_IOSSDKHelper : IOSSDKParent {
	
	
}
