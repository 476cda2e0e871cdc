// Stand-in for the analytics SDK wrapper (GameAnalytics): events are only logged, nothing is sent.
// OnLogin takes the game's player record, a type this assembly cannot see, hence object.
using UnityEngine;

public static class GameAnalytics
{
    public static void OnLogin(object player)
    {
        Debug.Log("GameAnalytics stand-in: login " + player);
    }

    public static void OnRegister(long playerId)
    {
        Debug.Log("GameAnalytics stand-in: register " + playerId);
    }

    public static void OnTutorialComplete()
    {
        Debug.Log("GameAnalytics stand-in: tutorial complete");
    }
}
