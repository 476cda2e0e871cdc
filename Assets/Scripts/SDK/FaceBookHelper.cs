/*
 * Holds the Facebook friend lists and the ids invited in this session, and wraps login, binding
 * and sharing for the rest of the game. Friend lists are filled by _RequestFriends from a Graph
 * API query: the JSON "data" array is parsed into GetFriendMsgDown entries, and then a completion
 * step runs. For the game's own friends, that step is the callback set through
 * UnInvitableFriendsMsgSucceed. For invitable friends, it is RemoveInvitedFriends. The binding
 * queries and sharing only log and return empty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Facebook.MiniJSON;
using Basic.Managers;

// The game's Facebook wrapper: login state, friend lists, invitations, sharing and binding. Everything asks the
// Facebook SDK (FB); while nobody is logged in there, lists stay empty and nothing is shown or bound.
public class FaceBookHelper
{
    /// <summary>
    /// Invitable friends are paged by this size: 23 friends give (23 + 9) / 10 = 3 pages, and 0
    /// friends give 0 pages.
    /// </summary>
    private const int PAGE_SIZE = 10;

    private static FaceBookHelper _instance;
    public static FaceBookHelper instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new FaceBookHelper();
            }
            return _instance;
        }
    }

    public List<GetFriendMsgDown> unInvitableFriendsMsgList = new List<GetFriendMsgDown>();
    public List<GetFriendMsgDown> InvitableFriendsMsgList = new List<GetFriendMsgDown>();
    public string BINDFACEBOOKID = string.Empty;
    public string RequestId = string.Empty;

    /// <summary>
    /// There is a single slot, so each UnInvitableFriendsMsgSucceed call replaces the earlier
    /// callback.
    /// </summary>
    private Action _onUnInvitableFriends;
    /// <summary>
    /// Ids given to BtnInviteFriend stay here for the helper's lifetime, so later refreshes of the
    /// invitable list keep them out.
    /// </summary>
    private readonly List<string> _invitedIds = new List<string>();

    public int maxInvitablePageNum
    {
        get { return (InvitableFriendsMsgList.Count + PAGE_SIZE - 1) / PAGE_SIZE; }
    }

    public bool IsFaceBookLoginSuccess()
    {
        return FB.IsLoggedIn;
    }

    // the login result goes to SDKHelper's login handlers; not logged in is shown to the player
    public void FaceBookLogin()
    {
        if (FB.IsLoggedIn)
        {
            // A success goes through SDKHelper.OnMessage, so whatever login-success handler
            // SDKHelper holds runs.
            SDKHelper.instance.OnMessage(SDKParent.MSG_LOGIN_SUCCESS);
        }
        else
        {
            Debug.Log("[facebook] not logged in");
            Hint.Show(OTManager.Get("hint_not_logged_in", "Facebook"));
            SDKHelper.instance.LoginFail();
        }
    }

    // after entering the town: fetch the friends that play the game
    public void loginAction()
    {
        if (FB.IsLoggedIn)
        {
            GetUnInvitableFriendsList();
        }
        else
        {
            Debug.Log("[facebook] not logged in");
        }
    }

    public void BindSuccess()
    {
        BINDFACEBOOKID = FB.UserId;
    }

    // result code of the bind server ("6600000" bound … "6600005" unbound); none while Facebook is not logged in
    public string GetFacebookBinding(string action)
    {
        // Both binding queries return an empty string without asking any server.
        Debug.Log("[facebook] " + action + ": not logged in");
        return string.Empty;
    }

    public string GetGoogleplayBinding(string action)
    {
        Debug.Log("[googleplay] " + action + ": not logged in");
        return string.Empty;
    }

    public void UnInvitableFriendsMsgSucceed(Action onSucceed)
    {
        _onUnInvitableFriends = onSucceed;
    }

    public void GetUnInvitableFriendsList()
    {
        _RequestFriends("/me/friends?fields=id,name,picture", unInvitableFriendsMsgList, () =>
        {
            if (_onUnInvitableFriends != null)
            {
                _onUnInvitableFriends();
            }
        });
    }

    public void GetInvitableFriendsList()
    {
        _RequestFriends("/me/invitable_friends?fields=id,name,picture", InvitableFriendsMsgList, RemoveInvitedFriends);
    }

    private void _RequestFriends(string query, List<GetFriendMsgDown> list, Action onDone)
    {
        // When not logged in, the list is left untouched and onDone is not called.
        if (!FB.IsLoggedIn)
        {
            Debug.Log("[facebook] " + query + ": not logged in");
            return;
        }
        FB.API(query, Facebook.HttpMethod.GET, result =>
        {
            // On a request error, the list keeps its old entries and onDone is not called.
            if (result.Error != null)
            {
                Debug.Log("[facebook] " + query + ": " + result.Error);
                return;
            }
            // The list is cleared only after a successful response. A response with no "data"
            // array leaves it empty but still runs onDone.
            list.Clear();
            Dictionary<string, object> root = Json.Deserialize(result.Text) as Dictionary<string, object>;
            object data;
            if (root != null && root.TryGetValue("data", out data) && data is List<object>)
            {
                foreach (object item in (List<object>)data)
                {
                    Dictionary<string, object> friend = item as Dictionary<string, object>;
                    // Items that are not JSON objects are skipped. A missing id or name becomes
                    // empty, and a non-string value becomes null through "as".
                    if (friend == null) continue;
                    list.Add(new GetFriendMsgDown
                    {
                        userId = friend.ContainsKey("id") ? friend["id"] as string : string.Empty,
                        name = friend.ContainsKey("name") ? friend["name"] as string : string.Empty,
                        iconUrl = _PictureUrl(friend),
                    });
                }
            }
            onDone();
        });
    }

    private static string _PictureUrl(Dictionary<string, object> friend)
    {
        object picture;
        if (!friend.TryGetValue("picture", out picture)) return string.Empty;
        // The URL is read from picture.data.url. A missing level at any step gives an empty
        // string.
        Dictionary<string, object> data = (picture as Dictionary<string, object>) != null && ((Dictionary<string, object>)picture).ContainsKey("data")
            ? ((Dictionary<string, object>)picture)["data"] as Dictionary<string, object> : null;
        return data != null && data.ContainsKey("url") ? data["url"] as string : string.Empty;
    }

    public void RemoveInvitedFriends()
    {
        InvitableFriendsMsgList.RemoveAll(it => _invitedIds.Contains(it.userId));
    }

    public void BtnInviteFriend(string[] friendIds)
    {
        if (!FB.IsLoggedIn)
        {
            Debug.Log("[facebook] invitation not shown: not logged in");
            return;
        }
        // No dialog is shown, but the ids are still recorded and removed from the invitable list.
        // When not logged in, nothing is recorded.
        _invitedIds.AddRange(friendIds);
        RemoveInvitedFriends();
    }

    public void ShowFacebookShare(FacebookShareType type, string content, string pictureUrl = "")
    {
        Debug.Log("[facebook] share " + type + " not shown: not logged in");
    }

    public string GetGameFriendsName(string userId)
    {
        // An unknown id gives an empty name. The invited-friend lookup below works the same way.
        GetFriendMsgDown friend = unInvitableFriendsMsgList.Find(it => it.userId == userId);
        return friend != null ? friend.name : string.Empty;
    }

    public string GetInvitedFriedNameById(string userId)
    {
        GetFriendMsgDown friend = InvitableFriendsMsgList.Find(it => it.userId == userId);
        return friend != null ? friend.name : string.Empty;
    }
}
