// Stand-in for the UC game SDK (UCGameSdk, UCCallbackMessage): nobody logs in (empty sid), nothing is paid, the calls are only logged.
using UnityEngine;

public static class UCGameSdk
{
    public static void initSDK(bool debugMode, int logLevel, int gameId, int cpId, int serverId, string serverName, bool enablePayHistory, bool enableLogout)
    {
        Debug.Log("UCGameSdk stand-in: initSDK " + gameId);
    }

    public static void setOrientation(int orientation)
    {
    }

    public static string getSid()
    {
        return "";
    }

    public static void logout()
    {
        Debug.Log("UCGameSdk stand-in: logout");
    }

    public static void exitSDK()
    {
        Debug.Log("UCGameSdk stand-in: exitSDK");
    }

    public static void submitExtendData(string dataType, string dataStr)
    {
        Debug.Log("UCGameSdk stand-in: submitExtendData " + dataType + " " + dataStr);
    }

    /// <summary>
    /// Only logs the amount and starts no payment, unlike the UC SDK, which opens its payment flow.
    /// </summary>
    public static void pay(bool allowContinuousPay, float amount, int serverId, string roleId, string roleName, string grade, string customInfo, string notifyUrl, string transactionNumCP)
    {
        Debug.Log("UCGameSdk stand-in: pay " + amount + " not paid");
    }
}

public class UCCallbackMessage : MonoBehaviour
{
}
