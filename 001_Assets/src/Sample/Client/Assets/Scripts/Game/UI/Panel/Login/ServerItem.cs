/*
 * One row in the server list. UpdateItem stores a server entry and shows its number, name and
 * localised status. A click makes it the account's game server and sends UPDATE_SERVER and
 * HIDE_SELECT_PANEL, first asking LoginProxy to refresh the list when the status is 0, 1 or 4.
 */
using UnityEngine;
using PureMVC.Patterns;
using NetProtocol;
using Basic.Managers;

public class ServerItem : MonoBehaviour {

    private Layout_ServerItem _mLayout;
    /// <summary>
    /// Resolved from the facade when the component is created, not at click time.
    /// </summary>
    private LoginProxy proxy = Facade.Instance.RetrieveProxy(LoginProxy.NAME) as LoginProxy;
    private ServerList _item;

    private Layout_ServerItem _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_ServerItem>();
            }
            return _mLayout;
        }
    }

    public UILabel servers { get { return _layout.servers; } }
    public UILabel state { get { return _layout.state; } }

    void Awake()
    {
        Pool.GetComponent<UIEventListener>(gameObject).onClick += OnClickSelect;
    }


    private void OnClickSelect(GameObject go)
    {
        // _item must have been set by UpdateItem before a click, or reading status throws.
        if (_item.status == 0 || _item.status == 4 || _item.status == 1)
        {
            proxy.ReflushServerList();           
        }
            // The selection and notifications happen for every status; only the refresh depends on
            // it.
            AccountManager.instance.gameServer = _item;
            Facade.Instance.SendNotification("UPDATE_SERVER");
            Facade.Instance.SendNotification("HIDE_SELECT_PANEL");

    }
    public void UpdateItem(ServerList item)
    {
        _item = item;
        servers.text = OTManager.Get("server_number_name", item.serverNo.ToString(),item.serverName);
        // The localisation key is server_state_ plus the numeric status, e.g. server_state_4.
        state.text = OTManager.Get("server_state_" + item.status);
    }

    void OnDestroy()
    {
        Pool.GetComponent<UIEventListener>(gameObject).onClick += OnClickSelect;
    }

}
