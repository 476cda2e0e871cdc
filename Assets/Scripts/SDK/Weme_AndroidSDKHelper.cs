using UnityEngine;

// The Weme community SDK on Android (when the settings say hasWemeSDK): added next to SDKHelper, opened from the town.
public class Weme_AndroidSDKHelper : MonoBehaviour
{
    private static Weme_AndroidSDKHelper _instance;
    public static Weme_AndroidSDKHelper instance
    {
        get { return _instance; }
    }

    private AndroidJavaObject _javaObject;

    public static void AddWemeSDK()
    {
        // Awake sets _instance, so a second call adds no second component. SDKHelper.instance must
        // already exist when this runs.
        if (_instance == null)
        {
            SDKHelper.instance.gameObject.AddComponent<Weme_AndroidSDKHelper>();
        }
    }

    void Awake()
    {
        _instance = this;
        _javaObject = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
    }

    public void OpenSDK()
    {
        _javaObject.Call("openWemeSDK");
    }
}
