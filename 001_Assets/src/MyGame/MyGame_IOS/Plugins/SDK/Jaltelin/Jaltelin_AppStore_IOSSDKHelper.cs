/*
 * Declares an iOS helper that inherits all behaviour from IOSSDKParent.
 */
using UnityEngine;

public class Jaltelin_AppStore_IOSSDKHelper : IOSSDKParent {


}
