// Base of the iOS platform helpers: they sign in and pay through the game's own views of SDKParent.
public class IOSSDKParent : SDKParent
{
}
