/*
 * Holds the signed-in account as one shared instance: the sign-in fields are public and written
 * from outside, while the chosen game server and a device id are kept in PlayerPrefs across runs.
 * Init builds the account around the device id, Update swaps it, and Clear wipes the sign-in
 * fields on logout.
 */
using System;
using Basic.Managers;
using Basic.Net.Protocol;
using NetProtocol;
using UnityEngine;

// The account: ids and ticket of the sign-in (set by LoginProxy), the chosen game server, bindings.
public class AccountManager : IManager
{
    private const string UDID_KEY = "account_udid";
    private const string SERVER_KEY = "account_game_server";
    private static AccountManager _instance = new AccountManager();
    public static AccountManager instance { get { return _instance; } }

    public string mainUserId;
    public long mainPlatformId;
    public string gameTick;
    public long serverTimeSinceLogin;
    public BindAccountInfo[] bindAccountInfo;
    public Account account = new Account();
    public PlayerQzoneData qzoneUserInfo = new PlayerQzoneData();
    public int fbBinded;
    public string fbBindedUserId = string.Empty;
    public int platformBinded;
    public string platformBindedUserId = string.Empty;
    public string devicesInfo = SystemInfo.deviceModel;
    /// <summary>
    /// Signed in means a ticket is held; Clear sets it back to null, so this turns false.
    /// </summary>
    public bool isOnline { get { return !string.IsNullOrEmpty(gameTick); } }

    private ServerList _gameServer;
    public ServerList gameServer
    {
        get { return _gameServer; }
        set
        {
            _gameServer = value;
            // Only a non-null server is saved, so setting null keeps the last saved number for
            // gameServerNo.
            if (value != null) PlayerPrefs.SetInt(SERVER_KEY, value.serverNo);
        }
    }

    // the server chosen now, else the one chosen last time
    public short gameServerNo
    {
        // Gives 0 when no server was ever saved.
        get { return _gameServer != null ? _gameServer.serverNo : (short)PlayerPrefs.GetInt(SERVER_KEY, 0); }
    }

    public string UDID
    {
        get
        {
            // Made once and then read back, so the id stays the same across runs; when the device
            // gives none, a GUID in "N" format (32 hex digits, no hyphens) stands in.
            string udid = PlayerPrefs.GetString(UDID_KEY, string.Empty);
            if (string.IsNullOrEmpty(udid))
            {
                udid = SystemInfo.deviceUniqueIdentifier;
                if (string.IsNullOrEmpty(udid)) udid = Guid.NewGuid().ToString("N");
                PlayerPrefs.SetString(UDID_KEY, udid);
            }
            return udid;
        }
    }

    private AccountManager() { }

    public void Init()
    {
        account = new Account { udid = UDID };
    }

    public void Update(Account value)
    {
        // A null reply still leaves an account holding the device id.
        account = value ?? new Account { udid = UDID };
    }

    public void Clear()
    {
        // The account object and the chosen server are left as they are, so the next sign-in can
        // reuse them.
        mainUserId = null;
        mainPlatformId = 0;
        gameTick = null;
        serverTimeSinceLogin = 0;
        bindAccountInfo = null;
        qzoneUserInfo = new PlayerQzoneData();
        fbBinded = 0;
        fbBindedUserId = string.Empty;
        platformBinded = 0;
        platformBindedUserId = string.Empty;
    }
}
