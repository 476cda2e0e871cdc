/*
 * Shows a notice text in a panel whose close button returns it to the pool and whose text opens
 * any link under the last touch point. Its layout component is looked up on first use and cached.
 */
using UnityEngine;
using Basic.Log;
using PureMVC.Patterns;

public class NoticePanel : Panel
{
    private Layout_NoticePanel _mLayout;

    /// <summary>
    /// GetComponent runs again only while the cached result is null.
    /// </summary>
    private Layout_NoticePanel _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_NoticePanel>();
            }
            return _mLayout;
        }
    }

    public UIButton btnClose { get { return _layout.btnClose; } }
    public UILabel txtContent { get { return _layout.txtContent; } }
    public LoginProxy proxy { get { return Facade.Instance.RetrieveProxy(LoginProxy.NAME) as LoginProxy; } }

    protected override void _Init()
    {
        // Logs code 4010 over HTTP, then subscribes the two click handlers that _Dispose removes.
        HttpHelper.HttpRequest(4010, "log_player_action");
        Pool.GetComponent<UIEventListener>(btnClose).onClick += _OnClickClose;
        Pool.GetComponent<UIEventListener>(txtContent).onClick += _OnClickContent;
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(btnClose).onClick -= _OnClickClose;
        Pool.GetComponent<UIEventListener>(txtContent).onClick -= _OnClickContent;
    }

    private void _OnClickClose(GameObject go)
    {
        Pool.Recycle(gameObject);
    }

    private void _OnClickContent(GameObject go)
    {
        UILabel lbl = go.GetComponent<UILabel>();
        if (lbl != null)
        {
            // A click outside a link gives an empty URL, and nothing opens.
            string url = lbl.GetUrlAtPosition(UICamera.lastHit.point);
            if (!string.IsNullOrEmpty(url))
            {
                Application.OpenURL(url);
            }
        }    
    }

    public void UpdateNoticePanel(string notice)
    {
        txtContent.text = notice;
    }
}
