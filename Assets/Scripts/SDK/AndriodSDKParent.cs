using UnityEngine;

// Base of the Android platform helpers: the SDK lives on the Java side, reached through the current activity;
// it answers this object's "OnMessage" and the helpers' public callbacks.
public class AndriodSDKParent : SDKParent
{
    protected AndroidJavaObject javaObject;

    protected override void Awake()
    {
        // The activity is fetched before base.Awake, so javaObject is already set while the base
        // setup runs.
        javaObject = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
        base.Awake();
    }

    public override void Init(string callBackObjectName)
    {
        // The name tells the Java side which Unity object to send its messages to.
        javaObject.Call("init", callBackObjectName);
    }
}
