/*
 * Declares an iOS helper that inherits all behaviour from IOSSDKParent.
 */
using UnityEngine;

public class LORVARA_AppStore_IOSSDKHelper : IOSSDKParent {
}
