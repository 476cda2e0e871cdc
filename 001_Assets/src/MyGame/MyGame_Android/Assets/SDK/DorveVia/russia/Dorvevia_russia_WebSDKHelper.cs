using UnityEngine;

/// <summary>
/// Takes all behavior from SDKParent unchanged.
/// </summary>
public class Dorvevia_russia_WebSDKHelper : SDKParent {

}
