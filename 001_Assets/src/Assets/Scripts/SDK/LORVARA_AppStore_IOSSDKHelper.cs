/*
 * Declares an IOSSDKParent subclass with no members, so all its behaviour is inherited.
 */
using UnityEngine;

public class RUSSIA_AppStore_IOSSDKHelper : IOSSDKParent {

	public RUSSIA_AppStore_IOSSDKHelper(){
		
	}
}
