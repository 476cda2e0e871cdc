/*
 * Offers one call per analytics event: app activated, registration, tutorial, purchase, rating and
 * achievement. Each call builds the event's text, adds its numbers, and only writes it to the
 * Unity log through _Log; nothing is sent. The instance is created on first use.
 */
using UnityEngine;

// The game's Facebook analytics events; the Facebook SDK is not logged in, so they are only logged.
public class FaceBookAppEvent
{
    private static FaceBookAppEvent _instance;
    public static FaceBookAppEvent Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new FaceBookAppEvent();
            }
            return _instance;
        }
    }

    private void _Log(string appEvent)
    {
        Debug.Log("[analytics] facebook event " + appEvent + " not sent: not logged in");
    }

    public void CallAppEventActivatedApp()
    {
        _Log("ActivatedApp");
    }

    public void CallAppEventCompletedRegistration()
    {
        _Log("CompletedRegistration");
    }

    public void CallAppEventCompletedTutorial()
    {
        _Log("CompletedTutorial");
    }

    public void CallAppEventPurchased(float amount)
    {
        _Log("Purchased " + amount);
    }

    public void CallAppEventRated(int rank)
    {
        _Log("Rated " + rank);
    }

    public void CallAppEventUnlockedAchievement(int id, string name, string description)
    {
        // The description argument is not part of the logged text.
        _Log("UnlockedAchievement " + id + " " + name);
    }
}
