/*
 * Declares a web helper that inherits everything from SDKParent unchanged.
 */
using UnityEngine;

public class Dorvevia_Qzone_WebSDKHelper : SDKParent {

}
